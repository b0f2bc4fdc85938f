public class ShakeBack : UnityEngine.MonoBehaviour
{
    public ShakeBack()
    {
    }

    private void Start()
    {
        this.myTrans = base.transform;
        this._graphicTrans = base.transform.Find("graphic");
        // Height comes from the first child MeshRenderer; onHit divides by it.
        this.height = base.GetComponentInChildren<UnityEngine.MeshRenderer>().bounds.size.y;
    }

    public void addRotateSpd(float spd)
    {
        // Replaces the current speed instead of adding to it.
        this._spd = spd;
    }

    public void onHit(UnityEngine.Vector3 hitPoint, UnityEngine.Vector3 vel)
    {
        // Maps the hit height to 0.1..1, so a hit at the base still counts for 10%. A hit at half
        // height gives 0.1 + 0.9 × 0.5 = 0.55.
        float d = (hitPoint.y - this.myTrans.position.y) / this.height;
        d = 0.1f + 0.9f * d;
        UnityEngine.Vector3 dir = this.myTrans.rotation * UnityEngine.Vector3.forward;
        if (dir == UnityEngine.Vector3.zero)
        {
            dir = UnityEngine.Vector3.forward;
        }
        // Only horizontal velocity along the facing direction tips the object.
        vel.y = 0f;
        float rSpd = UnityEngine.Vector3.Dot(dir.normalized, vel);
        float spd = rSpd * d;
        if (spd > 6f)
        {
            spd = 6f;
        }
        if (spd < -6f)
        {
            spd = -6f;
        }
        this.addRotateSpd(spd);
    }

    private void Update()
    {
        // Skips all work while fully at rest.
        if (this._rotation == 0f && this._spd == 0f)
        {
            return;
        }
        this._rotation += this._spd * UnityEngine.Time.deltaTime * this.spdRatio;
        float sign = 1f;
        if (this._rotation > 0f)
        {
            sign = -1f;
        }
        else
        {
            sign = 1f;
        }
        // Spring toward upright: the push opposes the rotation's sign and shrinks below 5 degrees.
        // At a rotation of 2.5 it is half strength.
        float delta = sign * this._damp * UnityEngine.Time.deltaTime;
        delta *= UnityEngine.Mathf.Min(1f, UnityEngine.Mathf.Abs(this._rotation) / 5f);
        this._spd += delta;
        // Friction pulls the speed toward zero but never past it.
        if (this._spd > 0f)
        {
            this._spd -= this.friction * UnityEngine.Time.deltaTime;
            if (this._spd < 0f)
            {
                this._spd = 0f;
            }
        }
        else
        {
            this._spd += this.friction * UnityEngine.Time.deltaTime;
            if (this._spd > 0f)
            {
                this._spd = 0f;
            }
        }
        // Snaps to rest once both values are small, which ends the slow oscillation.
        if (UnityEngine.Mathf.Abs(this._rotation) < 0.6f && UnityEngine.Mathf.Abs(this._spd) < 0.01f)
        {
            this._spd = 0f;
            this._rotation = 0f;
        }
        UnityEngine.Vector3 euler = this._graphicTrans.rotation.eulerAngles;
        // Only the x angle is driven; y and z are kept from the current world rotation.
        this._graphicTrans.rotation = UnityEngine.Quaternion.Euler(this._rotation, euler.y, euler.z);
    }

    private float height;

    private float _rotation;

    private UnityEngine.Transform _graphicTrans;

    private UnityEngine.Transform myTrans;

    private float _spd;

    private float _damp = 150f;

    private float spdRatio = 60f;

    private float friction = 20f;
}
