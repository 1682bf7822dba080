using UnityEngine;

public class DressWidget : MonoBehaviour
{
	protected Transform mTrans;
	public UISprite showUIS;
	/// <summary>
	/// int.MinValue means no touch owns the drag; the first drag claims it until it ends.
	/// </summary>
	protected int mTouchID = int.MinValue;
	void Start()
	{
		mTrans = transform;
	}
	void OnDragStart()
	{
		if (!enabled || mTouchID != int.MinValue)
			return;
		mTouchID = UICamera.currentTouchID;
	}
	void OnDragEnd()
	{
		if (mTouchID == UICamera.currentTouchID)
			mTouchID = int.MinValue;
	}
	void OnDrag(Vector2 delta)
	{
		if (!enabled || mTouchID != UICamera.currentTouchID)
			return;
		// Scales screen pixels to UIRoot units so the widget keeps pace with the pointer.
		OnDragDropMove((Vector3)delta * UIRoot.GetPixelSizeAdjustment(gameObject));
	}
	void OnDragDropMove(Vector3 delta)
	{
		mTrans.localPosition += delta;
	}
	void OnClick()
	{
        Destroy(gameObject);
	}
}
