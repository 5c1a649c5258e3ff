/*
 * Keeps this object's x a fixed distance from the object tagged Player, measured once in Start,
 * while its y and z stay where they are.
 */
using UnityEngine;

public class MoveByPlayer : MonoBehaviour
{
    private Transform player;

    private float offsetX;

    // Use this for initialization
    void Start()
    {
        GameObject obj = GameObject.FindGameObjectWithTag("Player");
        // Without a Player the error is logged, and Update never moves anything.
        if (obj == null)
        {
            Debug.LogError("ko tim thay doi tuong 'player'");
            return;
        }
        player = obj.transform;
        offsetX = transform.position.x - player.position.x;
    }

    // Update is called once per frame
    void Update()
    {
        if (player != null)
        {
            Vector3 position = transform.position;
            position.x = player.position.x + offsetX;
            transform.position = position;
        }
    }
}
