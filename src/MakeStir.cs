/*
 * Moves a stirring sprite with a single touch's drag and tells mixTarget, by SendMessage, whether
 * the sprite overlaps it. A drag start claims the touch ID, and only drags from that touch move
 * the transform until its drag ends. Pressing enables the animation and sends OnStirEnter;
 * releasing rewinds and disables it and sends OnStirOut.
 */
using UnityEngine;

public class MakeStir : MonoBehaviour {

	
	public UISpriteAnimation anim;
	public GameObject mixTarget;
	
	protected Transform mTrans;
	/// <summary>
	/// int.MinValue means no touch has claimed the drag, or the claiming drag has ended.
	/// </summary>
	protected int mTouchID = int.MinValue;

	// Use this for initialization
	void Start () {
		mTrans = transform;
	}
	


	void OnDragStart()
	{
		if (!enabled || mTouchID != int.MinValue) return;
		
		// Remember the touch
		mTouchID = UICamera.currentTouchID;
	}

	void OnDragEnd()
	{
		if (mTouchID == UICamera.currentTouchID)
			mTouchID = int.MinValue;
	}

	void OnDrag (Vector2 delta)
	{
		if (!enabled || mTouchID != UICamera.currentTouchID)
			return;
		
		// Scales the pixel delta by the UIRoot pixel-size adjustment before moving.
		OnDragDropMove((Vector3)delta * UIRoot.GetPixelSizeAdjustment( gameObject ));
	}
	
	void OnDragDropMove(Vector3 delta)
	{
		mTrans.localPosition += delta;
		UISprite sprite = gameObject.GetComponent< UISprite >();
		
		UISprite mixSpirte = mixTarget.GetComponent< UISprite >();
		
		Bounds b = sprite.CalculateBounds( transform.parent );
		
		// Runs on every drag step, so one of the two messages is sent each time, not only when
		// overlap changes.
		if( mixSpirte.CalculateBounds( mixTarget.transform.parent ).Intersects( b ) ){
			mixTarget.SendMessage("OnStirEnter" );
		}else{
			mixTarget.SendMessage("OnStirOut");
		}
	}

	
	void OnPress(bool isPressed)
	{
		if (isPressed) {
			anim.enabled = true;
			mixTarget.SendMessage("OnStirEnter" );
		}else{
			
			anim.ResetToBeginning();
			anim.enabled = false;
			mixTarget.SendMessage("OnStirOut");
		}
	}
}
