/*
 * Lets the player drag a tool. OnMouseDown records where the object started and the offset between
 * it and the pointer. OnMouseDrag then moves the object so that offset stays fixed, and OnMouseUp
 * snaps it back to the start. Listeners can subscribe to the press and move events, and two named
 * tools also swap their sprite on press.
 */
using UnityEngine;

/// <summary>
/// Unity sends OnMouseDown, OnMouseDrag and OnMouseUp only to objects with a collider.
/// </summary>
[RequireComponent(typeof(BoxCollider))]

public class Drag : MonoBehaviour {
	private Vector3 initialPos;
	
	private Vector3 screenPoint;
	private Vector3 offset;
	
	public event System.Action ActionDownEvent;
	public event System.Action ActionMoveEvent;
	public event System.Action ActionUpEvent;
	
	int i=13;
	
	#region UnityMethods
	
	void OnMouseDown() 
	{
		initialPos.x = transform.position.x;
		initialPos.y = transform.position.y;
		initialPos.z = transform.position.z;
		
		// The offset keeps the object from jumping so that its centre sits under the pointer. For
		// example, an object at x=2 with the pointer at world x=1.5 gives offset.x=0.5, so a later
		// pointer at x=3 places the object at x=3.5.
		offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
		
		Screen.showCursor = false;
		
		if(ActionDownEvent != null)
			ActionDownEvent();
		// Compares against the first object named injection in the scene, so only that instance
		// changes sprite.
		if(gameObject== GameObject.Find("injection"))
		{
			gameObject.GetComponent<tk2dSprite>().SetSprite("1 injection");
		}

		if(gameObject== GameObject.Find("pimpleTool"))
		{
			gameObject.GetComponent<tk2dSprite>().SetSprite("Untitled-2_0161_sprite-9370002");
		}
		
		
	}
	
	void OnMouseDrag() 
	{
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
		
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
		transform.position = curPosition;
		
		if(ActionMoveEvent != null)
			ActionMoveEvent();
	}
	
	void OnMouseUp()
	{
		gameObject.transform.position = new Vector3(initialPos.x, initialPos.y, initialPos.z);
	}
	
	#endregion
	
	
}
