// Stand-in for the SimpleAI path-finding package: no planner, so every path request is refused; the pathway follows a given polyline.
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
	// A path through points; distances are measured along it from the first point.
	public class PolylinePathway
	{
		Vector3[] points = new Vector3[0];

		public int PointCount
		{
			get { return points.Length; }
		}

		public void ReInitialize(int pointCount, Vector3[] points)
		{
			this.points = new Vector3[pointCount];
			System.Array.Copy(points, this.points, pointCount);
		}

		public float MapPointToPathDistance(Vector3 point)
		{
			float best = float.MaxValue, along = 0f, result = 0f;
			for (int i = 1; i < points.Length; i++)
			{
				Vector3 seg = points[i] - points[i - 1];
				float len = seg.magnitude;
				float t = len > 0f ? Mathf.Clamp(Vector3.Dot(point - points[i - 1], seg) / (len * len), 0f, 1f) : 0f;
				float dist = Vector3.Distance(point, points[i - 1] + seg * t);
				if (dist < best)
				{
					best = dist;
					result = along + t * len;
				}
				along += len;
			}
			return result;
		}

		public Vector3 MapPathDistanceToPoint(float distance)
		{
			if (points.Length == 0)
				return Vector3.zero;
			for (int i = 1; i < points.Length; i++)
			{
				float len = Vector3.Distance(points[i - 1], points[i]);
				if (distance <= len)
					return Vector3.Lerp(points[i - 1], points[i], len > 0f ? Mathf.Max(distance, 0f) / len : 0f);
				distance -= len;
			}
			return points[points.Length - 1];
		}
	}
}
