/*
 * Each left click moves the football to the camera ray origin under the mouse, activates it and
 * pushes it along that ray.
 */
using System;
using UnityEngine;

public class ThrowFootBall : MonoBehaviour
{
    public Rigidbody football;
    public float forceToAdd = 1000f;
    
    // Update is called once per frame
    void Update()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        if (Input.GetMouseButtonDown(0))
        {
            // The ball is put to sleep before it is moved, and AddForce below wakes it again.
            football.Sleep();
            // set start position of football.
            football.transform.position = ray.origin;
            football.gameObject.SetActive(true);

            // Acceleration mode ignores the ball's mass.
            football.AddForce(ray.direction * forceToAdd,ForceMode.Acceleration);
        }
    }
    public int getRandom()
    {
        // The integer Range excludes its maximum, so this returns 0 to 4.
        return UnityEngine.Random.Range(0, 5);
    }
}
