/*
 * Each physics step pulls every other rigidbody with a collider in range toward this object, with
 * inverse-square force scaled by its own rigidbody's mass.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class Gravity : MonoBehaviour
{
    static float range;

    static Gravity()
    {
        range = 1000f;
    }

    void Start()
    {
    }

    void FixedUpdate()
    {
        var overlaps = Physics.OverlapSphere(transform.position, range);

        var affectedRigidbodies = new List<Rigidbody>();
        foreach (var c in overlaps)
        {
            var rigidbody = c.attachedRigidbody;

            if (rigidbody != null && rigidbody != this.rigidbody)
            {
                // A body with several colliders is pulled only once per step.
                if (affectedRigidbodies.Contains(rigidbody)) continue;
                affectedRigidbodies.Add(rigidbody);

                Vector3 difference = transform.position - c.transform.position;
                // Dividing by distance cubed leaves direction over distance squared: at distance 2
                // with mass 4, force is 1.
                rigidbody.AddForce((difference / (difference.sqrMagnitude * difference.magnitude)) * this.rigidbody.mass);
            }
        }
    }
}
