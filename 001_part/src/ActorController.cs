/// <summary>
/// Drives one agent's path requests to a PathManagerComponent and turns solved paths into a
/// steering pathway. initController runs first: it caches the transform and, without an assigned
/// manager, picks the nearest one. MoveToPosition and MoveToGameObject build plan parameters for
/// RequestPath, which replaces any earlier query. The manager answers through the IPathAgent
/// callbacks, and a success fills m_pathway, from which updatePathSeekPos places seekPos just ahead
/// of the agent.
/// </summary>
public class ActorController : GameBehaviour, SimpleAI.Navigation.IPathAgent
{
    public PathManagerComponent m_pathManager;
    private UnityEngine.Vector3[] m_currentPath;		
		  
    /// <summary>
    /// Query held with the manager; null when none is pending or the last one failed.
    /// </summary>
    private SimpleAI.Navigation.IPathRequestQuery m_query;
    private bool m_bInitialized = false;
    public UnityEngine.Vector3 seekPos = new UnityEngine.Vector3();

    public bool m_debugShowPath = false;
    public UnityEngine.Color m_debugPathColor = UnityEngine.Color.yellow;
    public UnityEngine.Color m_debugGoalColor = UnityEngine.Color.red;
    public float m_debugGoalRadius = 0.25f;
    private float m_lookAheadDistance = 0.5f;
    private SimpleAI.Steering.PolylinePathway m_pathway = new SimpleAI.Steering.PolylinePathway();

    protected UnityEngine.Transform myTransform;

    public SimpleAI.Navigation.IPathRequestQuery PathRequestQuery
    {
        get { return m_query; }
    }

    public PathManagerComponent PathManager
    {
        get {return m_pathManager;}
    }
    
    public bool ShowPath
    {
        get { return m_debugShowPath; }
        set { m_debugShowPath = value; }
    }
    
    public void initController ()
    {
        m_bInitialized = false;

        m_query = null;
        // Set before the manager search, which measures distances from myTransform.
        myTransform = transform;

        if (m_pathManager == null)
        {
            findDefaultPathManager();
        }
        else
        {
            m_bInitialized = true;
        }
    }

    /// <summary>
    /// Projects the agent's position onto the pathway, steps m_lookAheadDistance further along it
    /// and stores that point in seekPos. While the pathway has no points, which is the case before
    /// any request has succeeded, it returns false and leaves seekPos as it was. Example: if the
    /// agent maps to 3.2 along the path, seekPos becomes the path point at distance 3.7.
    /// </summary>
    public bool updatePathSeekPos()
    {
        if (m_pathway.PointCount < 1)
        {
            return false;
        }

        float curAlong = m_pathway.MapPointToPathDistance(myTransform.position);

        float next = curAlong + m_lookAheadDistance;

        UnityEngine.Vector3 onPath = m_pathway.MapPathDistanceToPoint(next);

        seekPos = onPath;

        return true;
    }

    public void clearPathRequest()
    {
        if (!m_bInitialized)
        {
            return;
        }

        m_pathManager.RemoveRequest(m_query);
        m_query = null;
    }
	
    /// <summary>
    /// Drops any previous query before asking for a new one, so the agent holds one request at a
    /// time. Returns false if the controller is not ready or the manager returns no query.
    /// </summary>
    public bool RequestPath(SimpleAI.Navigation.PathPlanParams pathPlanParams)
    {		
        if (!m_bInitialized)
        {
            return false;
        }

        // remove pathmanager query (if exists)
        m_pathManager.RemoveRequest(m_query);
        
        // request new path
        m_query = m_pathManager.RequestPathPlan(pathPlanParams, this);		

        if (m_query == null)
        {
            return false;
        }
        
        return true;
    }
	
    /// <summary>
    /// Scans every PathManagerComponent in the scene and keeps the one nearest to this agent.
    /// Because the comparison is a strict less-than, the first one found wins a tie. If none
    /// exists, m_pathManager stays as it was.
    /// </summary>
    public virtual void findDefaultPathManager()
    {
        UnityEngine.Object[] objArray = UnityEngine.Object.FindObjectsOfType(typeof(PathManagerComponent));

        float fDist = 9999999.0f;
        float fScratch;
        UnityEngine.GameObject closestObj = null;

        for (int i = 0; i < objArray.Length; i++)
        {
            PathManagerComponent pathMgr = (PathManagerComponent)objArray[i];
            fScratch = UnityEngine.Vector3.Distance(this.myTransform.position, pathMgr.gameObject.transform.position);
            if (fScratch < fDist)
            {
                closestObj = pathMgr.gameObject;
                fDist = fScratch;
            }
        }

        if (closestObj != null)
        {
            m_pathManager = (PathManagerComponent)closestObj.GetComponent(typeof(PathManagerComponent));
        }
    }	

    public bool HasActiveRequest()
    {
        return (m_query != null);
    }

    public UnityEngine.Vector3 GetPathAgentFootPos()
    {
        return m_pathManager.PathTerrain.GetValidPathFloorPos(myTransform.position);
    }

    /// <summary>
    /// On success the solution path is copied into m_pathway for updatePathSeekPos; m_query is
    /// kept, so the gizmos keep drawing it.
    /// </summary>
    public virtual void OnPathAgentRequestSucceeded(SimpleAI.Navigation.IPathRequestQuery request)
    {
        UnityEngine.Vector3[] path = request.GetSolutionPath(m_pathManager.PathTerrain);
        m_currentPath = path;		
		
        m_pathway.ReInitialize(m_currentPath.Length, m_currentPath);
    }

    public virtual void OnPathAgentRequestFailed()
    {
        m_query = null;
    }	

    public bool MoveToPosition(UnityEngine.Vector3 targetPosition, float replanInterval)
    {
        SimpleAI.Navigation.NavTargetPos navTarget = new SimpleAI.Navigation.NavTargetPos(targetPosition, m_pathManager.PathTerrain);
        SimpleAI.Navigation.PathPlanParams requestParams = new SimpleAI.Navigation.PathPlanParams(myTransform.position, navTarget, replanInterval);

        return RequestPath(requestParams);
    }

    public bool MoveToGameObject(UnityEngine.GameObject gameObject, float replanInterval)
    {
        SimpleAI.Navigation.NavTargetGameObject navTarget = new SimpleAI.Navigation.NavTargetGameObject(gameObject, m_pathManager.PathTerrain);
        SimpleAI.Navigation.PathPlanParams requestParams = new SimpleAI.Navigation.PathPlanParams(myTransform.position, navTarget, replanInterval);

        return RequestPath(requestParams);
    }


    /// <summary>
    /// Unregisters from GameMgr when one exists, then releases the query so the manager no longer
    /// holds it.
    /// </summary>
    private void OnDestroy ()
    {
        if (GameMgr.instance != null)
        {
            GameMgr.instance.unregisterGameBehaviour(this);
        }

        clearPathRequest();
    }

    private void OnDrawGizmos()
    {
        if (m_debugShowPath == false)
        {
            return;
        }

        if (m_bInitialized == false)
        {
            return;
        }

        // The full path is drawn only once the query has completed successfully; a path of n
        // points gives n-1 lines.
        if (HasActiveRequest () && PathRequestQuery.HasSuccessfullyCompleted())
        {
            // Draw full path
            UnityEngine.Gizmos.color = m_debugPathColor;

            UnityEngine.Vector3[] path = PathRequestQuery.GetSolutionPath(PathManager.PathTerrain);

            for (int iSegment=1;iSegment<path.Length;iSegment++)
            {
                UnityEngine.Vector3 pos1 = path[iSegment-1];
                UnityEngine.Vector3 pos2 = path[iSegment];

                UnityEngine.Gizmos.DrawLine(pos1, pos2);
            }

        }

        // The goal sphere is drawn for any held query, even one still in progress.
        if (HasActiveRequest ())
        {
            // Draw goal position
            UnityEngine.Gizmos.color = m_debugGoalColor;

            UnityEngine.Vector3 goalPos = PathRequestQuery.GetGoalPos();
            UnityEngine.Gizmos.DrawWireSphere(goalPos, m_debugGoalRadius);
            
        }

    }

}
