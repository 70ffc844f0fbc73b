/*
 * Scrolls the camera vertically with touch drags and starts levels on click. Each frame a drag
 * adds to a vertical velocity clamped to plus or minus 10, the camera moves by that velocity,
 * friction decays it, and the position is held between -5.9 and 5.9. A click that hits a collider
 * plays that collider's click animation and starts the level whose number is its tag.
 */
using UnityEngine;
using System.Collections.Generic;

public class CameraMover : MonoBehaviour
{
    public GameObject inst;
    public SpriteRenderer map;
    public Vector3 topEdgeCameraWorldPos; 
    public Vector3 bottomEdge, leftEdge, rightEdge;
    public Vector3 maxBounds;
    public Vector3 minBounds;
    public bool move;
    public float speed;
    public Transform lowerEdge;
    public float smooth;
    public List<float> moves;
    public Vector2 velocity;
    public float friction;
    public static string text;
    public float ydelta;
    void Awake()
    {
        moves = new List<float>();
        // Orthographic size is half the visible height; for a map 20 wide on a 1920 by 1080 screen
        // it is 20 * 1080 / 1920 * 0.5 = 5.625, which shows exactly 20 units across.
        Camera.main.orthographicSize = map.bounds.size.x * Screen.height / Screen.width * 0.5f;
        
        Debug.Log("Android");
    }

    void Update()
    {
        if (Input.touchCount > 0)
        {
            Touch tc = Input.GetTouch(0);

            if (tc.phase == TouchPhase.Moved)
            {
                ydelta = tc.deltaPosition.y;
                velocity += new Vector2(0, ydelta * speed);
                velocity = new Vector2(0, Mathf.Clamp(velocity.y, -10.0f, 10.0f));
            }
            else if (tc.phase == TouchPhase.Began)
                ydelta = tc.deltaPosition.y;

            
        }

        text = velocity.y.ToString();

        transform.position += new Vector3(0, velocity.y * Time.deltaTime, 0);

        // Raising friction to the power of deltaTime makes the decay the same at any frame rate; a
        // friction of 0.5 halves the velocity each second.
        velocity *= Mathf.Pow(friction, Time.deltaTime);

        // At either limit the camera is pinned, its z is set to -10, and its velocity is zeroed so
        // it does not keep pushing outward.
        if (transform.position.y <= -5.9f)
        {
            transform.position = new Vector3(transform.position.x, -5.9f, -10);
            velocity = Vector2.zero;
        }
        if (transform.position.y >= 5.9f)
        {
            transform.position = new Vector3(transform.position.x, 5.9f, -10);
            velocity = Vector2.zero;
        }

        if (Input.GetButtonDown("Fire1"))
        {
            var pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            RaycastHit2D hit = Physics2D.Raycast(pos, Vector2.zero);
            if (hit.collider != null && hit.collider.tag != null)
            {
                var anim = hit.collider.GetComponent<Animator>();
                anim.SetTrigger("click");
                SoundManager.instance.PlaySound(Enums.Sounds.LevelSelectSound);
                // int.Parse throws if the tag is not a number.
                StartCoroutine(GM.instance.StartLevel(int.Parse(hit.collider.tag)));
            }
        }
    }
}
