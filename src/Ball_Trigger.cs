using UnityEngine;
public class Ball_Trigger : MonoBehaviour
{
    public GameManger GM;
    private void OnTriggerEnter2D(Collider2D other)
    {
        // Ball_Move sets Trigger_Number to 1 for each shot, so a shot counts its first contact only.
        if (GM.Trigger_Number != 1) { return; }
        GM.Trigger_Number = 0;
        Rigidbody2D Ball_Rigidbody = GetComponent<Rigidbody2D>(); Ball_Rigidbody.isKinematic = true; Ball_Rigidbody.velocity = Vector2.zero;
        if (other.name == "Target") { GM.Target_Hit(other.transform); } else { GM.StartCoroutine("Over"); }
    }
}
