/*
 * Moves the attached UI panel in world space at moveSpeed units per second in whichever direction
 * flag is set. Each frame it then clamps the panel's local position so its rect stays inside the
 * parent rect.
 */
using UnityEngine;
using UnityEngine.UI;

public class XrayImage : MonoBehaviour
{
    public RectTransform parentRectTransform;
    public RectTransform panelRectTransform;

    public bool isleft, isRight,isUp,isDown;

    public float moveSpeed = 10;

    void Start()
    {
        // Replaces any inspector value with this object's own RectTransform.
        panelRectTransform = GetComponent<RectTransform>();
    }

    void Update()
    {
        Move();
        ClampPosition();
    }

    void Move()
    {
        // Only one direction applies per frame, checked in the order left, right, up, down.
        if (isleft)
            transform.Translate(Vector3.left * Time.deltaTime * moveSpeed, Space.World);
        else if (isRight)
            transform.Translate(Vector3.right * Time.deltaTime * moveSpeed, Space.World);
        else if (isUp)
            transform.Translate(Vector3.up * Time.deltaTime * moveSpeed, Space.World);
        else if(isDown)
            transform.Translate(Vector3.down * Time.deltaTime * moveSpeed, Space.World);
    }

    void ClampPosition()
    {
        Vector3 pos = panelRectTransform.localPosition;

        // For example, a parent rect min of (-400,-300) and a panel rect min of (-100,-100) give a
        // lower bound of (-300,-200) for the local position.
        Vector3 minPosition = parentRectTransform.rect.min - panelRectTransform.rect.min;
        Vector3 maxPosition = parentRectTransform.rect.max - panelRectTransform.rect.max;

        pos.x = Mathf.Clamp(panelRectTransform.localPosition.x, minPosition.x, maxPosition.x);
        pos.y = Mathf.Clamp(panelRectTransform.localPosition.y, minPosition.y, maxPosition.y);

        panelRectTransform.localPosition = pos;
    }

    public void MoveLeft(bool value)
    {
        isleft = value;
    }

    public void MoveRight(bool value)
    {
        isRight = value;
    }

    public void MoveUp(bool value)
    {
        isUp = value;
    }

    public void MoveDown(bool value)
    {
        isDown = value;
    }
}
