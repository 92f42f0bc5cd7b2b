using UnityEngine;
public class Target_Move : MonoBehaviour
{
    public GameManger GM;
    private float Direction = 1;
    private float Edge { get { return GM.Screen_Ratio * 5 - 1; } } // inside the walls
    private void OnEnable()
    {
        Transform Target = transform.GetChild(0);
        Target.gameObject.SetActive(true);
        Target.GetComponent<SpriteRenderer>().sprite = GM.Target_Boss ? GM.Boss_Sprite[GM.Target_Number] : GM.Monster_Sprite[GM.Target_Number];
        // Each target of a wave takes the next row, 1.1 apart above the planet.
        transform.localPosition = new Vector3(Random.Range(-Edge, Edge), GM.Target_Layer_Number * 1.1f);
        GM.Target_Layer_Number++;
    }
    private void Update()
    {
        if (GM.Stop) { return; }
        Vector3 Position = transform.localPosition;
        Position.x += Direction * GM.Target_Level * Time.deltaTime;
        if (Position.x > Edge) { Position.x = Edge; Direction = -1; } else if (Position.x < -Edge) { Position.x = -Edge; Direction = 1; }
        transform.localPosition = Position;
    }
    public bool Target_Object_Length()
    {
        for (int i = 0; i < transform.childCount; i++) { if (transform.GetChild(i).gameObject.activeSelf) { return false; } }
        return true;
    }
    public void Target_Boss_Hit() { transform.localPosition = new Vector3(Random.Range(-Edge, Edge), transform.localPosition.y); }
}
