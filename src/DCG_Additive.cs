/*
 * Lets the player drag this object with the mouse and drop it on a "Kitchenware" collider. Update
 * tracks the drag through currentDragObj across mouse press, hold and release. A valid drop runs a
 * DOTween move, tilt and untilt sequence that spawns a pour effect, puts a new copy of
 * additivePrefab into the kitchenware and then returns home. Any other drop just tweens back. The
 * collider stays disabled from pickup until the return tween finishes, so the object cannot be
 * grabbed again mid-animation.
 */
using UnityEngine;
using DG.Tweening;
[RequireComponent(typeof(BoxCollider2D))]
public class DCG_Additive : MonoBehaviour {
    // Add 内容
    [SerializeField]
    private GameObject additivePrefab;
    [Header("pour additive action")]
    [SerializeField]
    [Tooltip("can null;create pour additive action")]
    private GameObject pourActionPrefab;
    [SerializeField]
    [Tooltip("offset for Kitchenware point additive")]
    private Vector3 pourActionOffsetVec;

    private GameObject currentDragObj;
    /// <summary>
    /// Home position captured once in Start; every return tween in moveInitPosition targets it.
    /// </summary>
    private Vector3 initPutDownPosition;
    [Header("Additive")]
    [SerializeField]
    private bool isShowAdditive = true;

    // Use this for initialization
    void Start() {
        initPutDownPosition = transform.position;
    }

    void Update() {
        if (Input.GetMouseButtonDown(0)) {
            // Casts from the mouse's world point along +z; a drag starts only if the hit is this
            // object's own collider and isAdditiveUnlock allows it.
            RaycastHit2D hit2D = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector3.forward);
            if (hit2D.collider != null && hit2D.collider.gameObject == gameObject && isAdditiveUnlock()) {
                // sound
                DRADELIX_AudioManager.instance.PlaySound("sound_choose");

                currentDragObj = gameObject;
                // Turning the collider off lets the release raycast find the kitchenware beneath
                // instead of this object; moveInitPosition's tween re-enables it.
                GetComponent<BoxCollider2D>().enabled = false;
            }

        } else if (Input.GetMouseButton(0)) {
            if (currentDragObj != null) {
                Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                currentDragObj.transform.position = new Vector3(mousePos.x, mousePos.y, -8);
            }

        } else if (Input.GetMouseButtonUp(0)) {
            if(currentDragObj != null) {
                // Limited to 10 units and layer mask 256, so only colliders on that layer can
                // receive the drop.
                RaycastHit2D hit2D = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition),
                  Vector3.forward, 10f, 256);

                if (hit2D.collider != null && hit2D.collider.tag ==("Kitchenware")) {
                    DCG_Kitchenware kitchenware = hit2D.collider.gameObject.GetComponent<DCG_Kitchenware>();
                    // The additive is added only when the kitchenware is neither empty nor locked;
                    // otherwise the object goes back home.
                    if (!kitchenware.IsKitchenwareNull() && kitchenware.IsKitchenwareUnlock()) {

                        // add additive to Kitchenware, 执行添加动画
                        addAdditiveAction(kitchenware.GetAdditivePoint(),
                            () => {
                                // 把添加的内容，加到容器中
                                kitchenware.PutAddObjToFood(Instantiate(additivePrefab), isShowAdditive);
                            });
                    } else {
                        moveInitPosition();
                    }
                } else {
                    moveInitPosition();
                }
            }
            // Cleared on every release, so a release with no active drag does nothing.
            currentDragObj = null;
        }
    }

    // 执行合成动画
    void addAdditiveAction(Vector3 addPosition, PutAdditiveFinishCall putCall) {
        // Moves the target 1 unit lower on z than the additive point.
        addPosition = new Vector3(addPosition.x, addPosition.y, addPosition.z - 1f);
        transform.DOMove(addPosition, 0.3f).OnComplete(() => {
            transform.DORotate(new Vector3(0f, 0f, 45f), 0.4f).OnComplete(() => {

                // 创建一个倒入动画，那个创建之后，自动会播放这个动画
                if (pourActionPrefab != null) {
                    GameObject pourObj = Instantiate(pourActionPrefab); 
                    pourObj.transform.position = addPosition + pourActionOffsetVec;
                }

                // 把添加的内容 添加到那个容器中
                putCall();

                // After a 0.5 s pause the tilt is undone, and only then does the return tween
                // start.
                transform.DORotate(Vector3.zero, 0.4f).SetDelay(0.5f).OnComplete(() => {
                    moveInitPosition();
                });
            });
        });
    }
    // 移动到初始位置
    void moveInitPosition() {
        transform.DOMove(initPutDownPosition, 0.3f).OnComplete(() => {
            GetComponent<BoxCollider2D>().enabled = true;
        });
    }

    bool isAdditiveUnlock() {
        // && binds tighter than ||, so this is true with no DCG_Lock component, or with one whose
        // IsUnlock returns true.
        if (gameObject.GetComponent<DCG_Lock>() != null && gameObject.GetComponent<DCG_Lock>().IsUnlock() || gameObject.GetComponent<DCG_Lock>() == null) {
            return true;
        }
        return false;
    }

    // 将添加的东西，添加到容器中
    delegate void PutAdditiveFinishCall();
}
