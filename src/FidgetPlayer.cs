/*
 * Drives one spinner in a 2D arena, either from input or from a random AI heading, and settles
 * meetings with other spinners by size. Awake and Start choose the role from isAi: the player gets
 * a speed from GameData and the main camera as a child, while an AI gets a random force vector
 * that a coroutine re-rolls later. Update pushes the Rigidbody2D every frame. Collisions and the
 * forwarded OnTriggerEnter2DS grow currentSize, the scale and sizeTxt, and a spinner at least as
 * big as its opponent destroys it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
public class FidgetPlayer : MonoBehaviour
{
    private Rigidbody2D _rigid;
    [HideInInspector]
    public Vector3 defaultSize;
    public Text sizeTxt;
    public Text playerName;
    private Camera mainCam;
    public GameObject detector;
    private int currentSpinnerNo;
    private Coroutine newChangeRoutine;
    [HideInInspector]
    public int currentSize = 1;
    public bool isAi;
    /// <summary>
    /// AI heading components, applied as relative force each frame; the player path uses locals of
    /// the same names instead.
    /// </summary>
    private float forward;
    private float top;
    /// <summary>
    /// Force multiplier for the input axes; stays 1 for AI because only the non-AI branch of Awake
    /// overwrites it.
    /// </summary>
    private float speed = 1f;
    private void Awake()
    {
        
        if (!isAi)
        {
            detector.gameObject.GetComponent<Collider2D>().enabled = false;
            speed = GameData.GetSpeed(GameData.GetSelectedSpinnerNo());

        }
        // Keeps the spinner's own body from colliding with its attached detector.
        Physics2D.IgnoreCollision(GetComponent<Collider2D>(), detector.GetComponent<Collider2D>());
        defaultSize = transform.localScale;
    }
    void Start()
    {
        
        _rigid = transform.GetComponent<Rigidbody2D>();
        if (!isAi)
        {
            SetToPlayer();
        }
        else
        {
            SetToAI();
        }
    }
    void SetToAI()
    {
        // Float Random.Range includes both ends, so each axis lands between -1 and 2.
        forward = Random.Range(-1f, 2f);
        top = Random.Range(-1f, 2f);
        if (newChangeRoutine!=null)
        {
            StopCoroutine(newChangeRoutine);
        }
        newChangeRoutine = StartCoroutine(ChangeMovements());
       
    }
    IEnumerator ChangeMovements()
    {
        // Integer Random.Range excludes the upper bound, so the wait is 5 to 19 whole seconds; the
        // routine re-rolls once and then ends.
        yield return new WaitForSeconds(Random.Range(5,20));
        forward = Random.Range(-1f, 2f);
        top = Random.Range(-1f, 2f);
    }
    void SetToPlayer()
    {
        mainCam =Camera.main;
        // Parenting the camera makes it follow the player until it is moved to the parent again on
        // loss.
        mainCam.transform.parent = transform;
        mainCam.GetComponent<RectTransform>().anchoredPosition = new Vector2(0,0);

    }
    void DoPlayerStuff()
    {
        // Example: full right input with speed 1.5 gives a force of (1.5, 0).
        var forward = CrossPlatformInputManager.GetAxis("Horizontal")*speed;
        var top= CrossPlatformInputManager.GetAxis("Vertical")*speed;
        // Relative force acts in the body's local frame, so a rotated spinner is pushed along its
        // own axes.
        _rigid.AddRelativeForce(new Vector2(forward, top), ForceMode2D.Force);
    }
    void DoAiStuff()
    {
        _rigid.AddRelativeForce(new Vector2(forward, top), ForceMode2D.Force);
    }

    // Update is called once per frame
    void Update()
    {
        if (!isAi)
        {
            DoPlayerStuff();
        }
        else
        {
            DoAiStuff();
        }
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        Debug.Log(collision.transform.name);
        // Only objects tagged Spinners that carry a FidgetPlayer count; other collisions are just
        // logged.
        if (collision.transform.tag=="Spinners"&& collision.transform.GetComponent<FidgetPlayer>())
        {
            var opponentSize = collision.transform.GetComponent<FidgetPlayer>().currentSize;
            // A tie counts as a win here. Example: size 5 meets size 3, becomes 8 and its scale
            // grows by 3 on each axis.
            if (opponentSize<=currentSize)
            {
                currentSize += opponentSize;
                // Scale stops growing once the new size passes 220, though currentSize keeps
                // counting.
                if (currentSize<=220)
                {
                    transform.localScale += new Vector3(opponentSize, opponentSize, opponentSize);
                }                
                // If the absorbed spinner was the player, the camera moves to this spinner's
                // parent before the result is shown.
                if (!collision.gameObject.GetComponent<FidgetPlayer>().isAi&&Camera.main)
                {
                    Camera.main.transform.parent = transform.parent.transform;
                    GameManager.instance.ShowResult(opponentSize);
                }
                GameManager.instance.LoadOnePlayer();
                sizeTxt.text = "" + currentSize;
                Destroy(collision.gameObject);
            }
            else
            {
                // Losing side: the player detaches the camera and reports its own size, then
                // destroys itself.
                if (!isAi&&Camera.main)
                {
                    Camera.main.transform.parent = transform.parent.transform;
                    GameManager.instance.ShowResult(currentSize);
                }
                Destroy(gameObject);
            }
            
        }
    }
    private void OnDestroy()
    {
        // Runs on every destruction of the player, so ShowResult can run here as well as in the
        // collision handler.
        if (!isAi&&Camera.main)
        {
            Camera.main.transform.parent = transform.parent.transform;
            GameManager.instance.ShowResult(currentSize);
        }
    }
    /// <summary>
    /// Receives trigger contacts forwarded with a type string; only Eat and Detection act.
    /// </summary>
    public void OnTriggerEnter2DS(Collider2D collision,string colliderType)
    {
        switch (colliderType)
        {
            case "Eat":
                if (collision.tag == "dots")
                {
                    Debug.Log(collision.transform.name + "Trigger Type " + colliderType);
                    GameManager.instance.EnableBy20Sec(collision.gameObject);
                    // Here the limit is checked before the increment, so a size of 220 still gains
                    // one more unit of scale.
                    if (currentSize<=220)
                    {
                        transform.localScale += new Vector3(1, 1, 1);
                    }
                    
                    currentSize += 1;
                    sizeTxt.text = "" + currentSize;                        
                    
                }
                break;
            case "Detection":
                if (collision.GetComponent<FidgetPlayer>())
                {
                    // When the detected spinner is the same size or bigger, the heading is
                    // reversed and the re-roll timer restarted; the player path ignores these
                    // fields.
                    if (false == IsBiggerThan(collision.GetComponent<FidgetPlayer>().currentSize))
                    {
                        forward = forward * (-1);
                        top = top * (-1);
                        if (newChangeRoutine != null)
                        {
                            StopCoroutine(newChangeRoutine);
                        }
                        newChangeRoutine = StartCoroutine(ChangeMovements());
                    }
                }
             break;
            default:
                break;

        }
        
    }

    /// <summary>
    /// Strict comparison, so equal sizes return false.
    /// </summary>
    bool IsBiggerThan(int opponentSize)
    {
        if (currentSize > opponentSize)
        {
            return true;
        }
        return false;
    }
}
