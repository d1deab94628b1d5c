/*
 * When enabled, replaces the Actor's stand, walk and talk animations and sprite containers with
 * this object's set, then deactivates itself.
 */
using UnityEngine;

public class CambiaRopa : MonoBehaviour 
{
	public MoveConDedo Actor;
	
	public OTContainer ContainerStand ;
	public OTContainer ContainerTalk;
	public OTContainer ContainerWalk ;
	public OTAnimation AnimationStand;
	public OTAnimation AnimationTalk;
	public OTAnimation AnimationWalk ;
	
	bool Vamos;
	
	void OnEnable()
	{
		Actor.standAnimacion = AnimationStand;
		Actor.standSprites = ContainerStand;
		
		Actor.walkAnimacion = AnimationWalk;
		Actor.walkSprites = ContainerWalk;
		
		Actor.talkAnimacion = AnimationTalk;
		Actor.talkSprites = ContainerTalk;
		// Switching the object off lets a later re-enable repeat the swap.
		gameObject.active = false;
	}
	
	
	void OnDisable()
	{
		
	}
}
