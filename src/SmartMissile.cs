/*
 * Homing missiles for 2D and 3D physics, built the same way. Awake caches the required rigidbody.
 * findNewTarget scans a circle or sphere of the search radius for a tagged collider that is in
 * front and nearer than the stored distance. goToTarget bends the velocity toward the target plus
 * offset without raising the speed, then faces along the new velocity.
 */
using UnityEngine;

public abstract class SmartMissile : MonoBehaviour {}

[RequireComponent (typeof(Rigidbody2D))]
public class SmartMissile2D : SmartMissile<Rigidbody2D, Vector2>
{
    void Awake()
    {
        m_rigidbody = GetComponent<Rigidbody2D>();
    }

    protected override Transform findNewTarget()
    {
        foreach(Collider2D target in Physics2D.OverlapCircleAll(transform.position, m_searchRange))
        {
            // Returns the first match in the overlap result, not necessarily the nearest, and
            // records its distance, so later checks only accept targets closer than this one.
            if(target.gameObject.CompareTag(m_targetTag) && isWithinRange(target.transform.position))
            {
                m_targetDistance = Vector2.Distance(target.transform.position, transform.position);
                return target.transform;
            }
        }
        return null;
    }

    protected override bool isWithinRange(Vector3 Coordinates)
    {
        // A point passes only if it is nearer than m_targetDistance and within half the search
        // angle either side of forward; a 90 degree search angle allows up to 45 degrees off-axis.
        if (Vector2.Distance(Coordinates, transform.position) < m_targetDistance &&
            Vector2.Angle(transform.forward, Coordinates - transform.position) < m_searchAngle/2)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    protected override void goToTarget()
    {
        // The curve is sampled at 1 minus distance over search range: with range 10 and the aim
        // point 4 away it reads at 0.6, reaching 1 at contact and 0 at the range edge.
        m_direction = (Vector2)(m_target.position + (Vector3)m_targetOffset - transform.position).normalized * m_distanceInfluence.Evaluate(
                            1 - (m_target.position + (Vector3)m_targetOffset - transform.position).magnitude / m_searchRange);
        // Clamping to the old speed lets guidance turn the missile but never speed it up, and a
        // missile at rest stays at rest.
        m_rigidbody.velocity = Vector2.ClampMagnitude(m_rigidbody.velocity + m_direction * m_guidanceIntensity,m_rigidbody.velocity.magnitude);
        if (m_rigidbody.velocity != Vector2.zero)
            transform.LookAt(new Vector3(transform.position.x + m_rigidbody.velocity.x, transform.position.y + m_rigidbody.velocity.y, transform.position.z));
    }
}

[RequireComponent(typeof(Rigidbody))]
public class SmartMissile3D : SmartMissile<Rigidbody,Vector3>
{
    void Awake()
    {
        m_rigidbody = GetComponent<Rigidbody>();
    }

    protected override Transform findNewTarget()
    {
        foreach(Collider target in Physics.OverlapSphere(transform.position, m_searchRange))
        {
            if(target.gameObject.CompareTag(m_targetTag) && isWithinRange(target.transform.position))
            {
                m_targetDistance = Vector3.Distance(target.transform.position, transform.position);
                return target.transform;
            }
        }
        return null;
    }

    protected override bool isWithinRange(Vector3 Coordinates)
    {
        if(Vector3.Distance(Coordinates, transform.position) < m_targetDistance &&
            Vector3.Angle(transform.forward, Coordinates - transform.position) < m_searchAngle / 2)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    protected override void goToTarget()
    {
        m_direction = (m_target.position + m_targetOffset - transform.position).normalized * m_distanceInfluence.Evaluate(
                            1 - (m_target.position + m_targetOffset - transform.position).magnitude / m_searchRange);
        m_rigidbody.velocity = Vector3.ClampMagnitude(m_rigidbody.velocity + m_direction * m_guidanceIntensity,m_rigidbody.velocity.magnitude);
        if (m_rigidbody.velocity != Vector3.zero)
            transform.LookAt(transform.position + m_rigidbody.velocity);
    }
}
