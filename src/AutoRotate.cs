/*
 * Spins the object every frame by RotationSpeed degrees per second around the axes of the chosen
 * space.
 */
using UnityEngine;

public class AutoRotate : MonoBehaviour {
    public Space RotationSpace = Space.Self;
    public Vector3 RotationSpeed = new Vector3(100, 0, 0);

    protected virtual void Update() {
        transform.Rotate(RotationSpeed * Time.deltaTime, RotationSpace);
    }
}
