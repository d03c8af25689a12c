// Stand-in for the SimpleAI path-finding package: no planner, so every path request is refused and the pathway stays empty.
using UnityEngine;

public class PathManagerComponent : MonoBehaviour
{
	SimpleAI.Navigation.PathTerrain terrain = new SimpleAI.Navigation.PathTerrain();

	public SimpleAI.Navigation.PathTerrain PathTerrain
	{
		get { return terrain; }
	}

	// Returns null: the request is refused.
	public SimpleAI.Navigation.IPathRequestQuery RequestPathPlan(SimpleAI.Navigation.PathPlanParams pathPlanParams, SimpleAI.Navigation.IPathAgent agent)
	{
		return null;
	}

	// Accepts null (no request made yet).
	public void RemoveRequest(SimpleAI.Navigation.IPathRequestQuery query)
	{
	}
}

namespace SimpleAI.Navigation
{
	public interface IPathAgent
	{
		Vector3 GetPathAgentFootPos();
		void OnPathAgentRequestSucceeded(IPathRequestQuery request);
		void OnPathAgentRequestFailed();
	}

	public interface IPathRequestQuery
	{
		Vector3[] GetSolutionPath(PathTerrain terrain);
		bool HasSuccessfullyCompleted();
		Vector3 GetGoalPos();
	}

	// A walkable floor; without terrain data every position is taken as valid.
	public class PathTerrain
	{
		public Vector3 GetValidPathFloorPos(Vector3 position)
		{
			return position;
		}
	}

	public abstract class NavTarget
	{
	}

	public class NavTargetPos : NavTarget
	{
		public NavTargetPos(Vector3 targetPos, PathTerrain terrain)
		{
		}
	}

	public class NavTargetGameObject : NavTarget
	{
		public NavTargetGameObject(GameObject targetGameObject, PathTerrain terrain)
		{
		}
	}

	public class PathPlanParams
	{
		public PathPlanParams(Vector3 startPos, NavTarget target, float replanInterval)
		{
		}
	}
}

namespace SimpleAI.Steering
{
	// A path through points; no path is ever planned, so it stays empty.
	public class PolylinePathway
	{
		public int PointCount
		{
			get { return 0; }
		}

		public void ReInitialize(int pointCount, Vector3[] points)
		{
		}

		public float MapPointToPathDistance(Vector3 point)
		{
			return 0f;
		}

		public Vector3 MapPathDistanceToPoint(float distance)
		{
			return Vector3.zero;
		}
	}
}
