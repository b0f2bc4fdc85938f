/*
 * Base for physics-driven player bodies. Awake caches the SimpleAni on the child named "body" and
 * the ground layer index. The collision callbacks keep the ground flag current, and subclasses
 * override Start, OnCollisionEnter and isFriend.
 */
using UnityEngine;

public class APlayer : MonoBehaviour
{

    protected bool _isFriend = false;

    public virtual bool isFriend
    {
        get
        {
            return _isFriend;
        }
        set
        {
            _isFriend = value;
        }
    }
    public bool canRotate = true;
    public float maxSpd = 5f;

    public bool ground = true;
    public bool isKeeper;
    public bool disableAni;

    protected SimpleAni _ani;
    protected int groundLayer;

    protected virtual void Awake()
    {
        _ani = transform.Find("body").GetComponent<SimpleAni>();
        groundLayer = LayerMask.NameToLayer("ground");
    }

    protected virtual void Start()
    {

    }

    protected virtual void OnCollisionEnter(Collision collision)
    {
        foreach (ContactPoint point in collision.contacts)
        {
            if (point.otherCollider.gameObject.layer == groundLayer)
            {
                // Only vertical speed is cleared on landing, so sliding motion is kept. The loop
                // stops at the first ground contact.
                Vector3 v3 = GetComponent<Rigidbody>().velocity;
                v3.y = 0;
                GetComponent<Rigidbody>().velocity = v3;
                ground = true;
                break;
            }
        }

    }


    /// <summary>
    /// Leaving any ground-layer collider clears ground, even while another ground contact remains.
    /// </summary>
    void OnCollisionExit(Collision collisionInfo)
    {
        if (collisionInfo.transform.gameObject.layer == groundLayer)
        {
            ground = false;
        }
    }
}
