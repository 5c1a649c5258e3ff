/*
 * Recycles scenery for the runner: an obstacle or background piece that enters this trigger is
 * moved forward in x so it comes up again ahead.
 */
using UnityEngine;

public class LoopBox : MonoBehaviour
{
    private float minY = -1.57F;
    private float maxY = -0.8F;
    private float distanceRepeat = 36f;
    [SerializeField]
    private float distanceRepeatBg = 2560f;
    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "bgBox")
        {
            // Obstacles move 36 units ahead and land at one of two heights.
            moveGameObject(coll.gameObject, minY, maxY, distanceRepeat);
        }
        if (coll.gameObject.tag == "bgCheck")
        {
            Debug.Log("okoooooooooooooooo " + coll.gameObject.name);
            // Background pieces move on their RectTransform by distanceRepeatBg, which is set in
            // the Inspector.
            moveBG(coll.gameObject, distanceRepeatBg);
        }
    }

    private void moveGameObject(GameObject obj, float fFirstPoint, float fSecondPoint, float deltaX)
    {
        Vector3 pos = obj.transform.position;
        pos.x += deltaX;
        pos.y = fSecondPoint;
        // Random.Range(1, 3) returns 1 or 2, so about half of the boxes get y -1.57 and the rest
        // keep -0.8.
        if (Random.Range(1, 3) == 1)
        {
            pos.y = fFirstPoint;
        }
        obj.transform.position = pos;
    }

    private void moveBG(GameObject obj, float deltaX)
    {
        Debug.Log("co vao");
        RectTransform rectTransform = obj.GetComponent<RectTransform>();
        Vector3 pos = rectTransform.position;
        Debug.Log("pos t 1 " + pos);
        pos.x += deltaX;
        Debug.Log("pos t 2 " + pos);
        rectTransform.position = pos;
    }
}
