/*
 * Fills the head name and school labels in Start, leaving them blank in battle state or when no
 * school is set, and moves the character with a NavMeshAgent. AddAgent must run before StartMove,
 * since only it assigns the agent. StartMove sets the destination and restarts DoMove, which plays
 * the run animation until the agent is within 0.1 of the goal. It then switches to idle and, if an
 * NPC id was given, calls ClickMapNpc on the anchor's UITask.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//角色
public class Role : ScenceObject
{
    private const float MOVESPEED = 10;
    private const float ACCELERATION = 1000;
    /// <summary>
    /// 角色的唯一Id
    /// </summary>
    public int id;

    /// <summary>
    /// 背上插武器的位置
    /// </summary>
    public Transform backSocket;

    /// <summary>
    /// 手里拿武器的位置
    /// </summary>
    public Transform rightHandSocket;

    /// <summary>
    /// 是否死亡
    /// </summary>
    public bool isDead = false;

    /// <summary>
    /// 导航组件
    /// </summary>
    private NavMeshAgent _navMeshAgent;

	public Vector3 m_vTargetPos = Vector3.zero;
    // 角色移动旋转速度
    public const float rotateSpeed = 0.3f;
    private int _targetNpc;
	public bool monsterFindState = true;
	public bool PlayAnination = true;
    /// <summary>
    /// 添加导航组件
    /// </summary>

    public void AddAgent()
    {
        _navMeshAgent = gameObject.AddComponent<NavMeshAgent>();
        _navMeshAgent.speed = MOVESPEED;
        _navMeshAgent.acceleration = ACCELERATION;
        _navMeshAgent.angularSpeed = 100000;
        _navMeshAgent.obstacleAvoidanceType = ObstacleAvoidanceType.NoObstacleAvoidance;
    }
    // Use this for initialization
    void Start()
    {
        Transform text = transform.FindChild("HeadName(Clone)/name");
        if (text != null)
        {
            UILabel label = text.GetComponent<UILabel>();
            if (this.m_state == RoleState.BATTLE)
            {
                label.text = string.Empty;
            }
            else
            {
                label.text = this.m_sName;
            }
        }

        text = transform.FindChild("HeadName(Clone)/schoolName");
        if (text != null)
        {
            UILabel schoolLabel = text.GetComponent<UILabel>();
            if (this.m_state == RoleState.BATTLE || string.IsNullOrEmpty(this.m_schoolName))
            {
                schoolLabel.text = string.Empty;
            }
            else
            {
                schoolLabel.text = this.m_schoolName;
            }
        }
        
		PlayAnination = true;
        m_Animation.CrossFade("idle01");
    }

    public void StartMove(Vector3 pos,int targetNpc = 0)
    {
        _targetNpc = targetNpc;
        // Stopping by name before starting keeps only one DoMove loop alive, so a new move
        // replaces the old arrival check and its NPC target.
        StopCoroutine("DoMove");
        _navMeshAgent.SetDestination(pos);
        StartCoroutine("DoMove");
    }

    IEnumerator DoMove()
    {
        // Waits a frame after SetDestination so the agent can compute its path; before that,
        // remainingDistance may read zero and the loop would end at once.
        yield return null;
        while (_navMeshAgent.remainingDistance > 0.1f)
        {
			m_Animation.CrossFade("run");
            yield return null;
        }

        m_Animation.CrossFade("idle01");
        if (_targetNpc != 0)
        {
            MainScript.GetAnchor.GetComponent<UITask>().ClickMapNpc(_targetNpc);
        }
    }
}
