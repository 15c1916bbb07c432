/*
 * Base class for scene actors, with one shared static registry. Start adds an actor and calls
 * Init, and OnDestroy removes it and calls Uninit. The static Pre- and PostRegisterState calls
 * pass a GameManager state to every registered actor in the order they started. The list must not
 * change during a broadcast, because List enumeration throws when modified.
 */
using UnityEngine;
using System.Collections.Generic;

public class BowlingActor : SuperMonoBehaviour
{
	protected static List< BowlingActor > sActors = new List< BowlingActor >();
	
	private void Start()
	{
		sActors.Add( this ); 
		Init();
	}
	
	private void OnDestroy()
	{
		sActors.Remove( this );
		Uninit();
	}

	public virtual void Init() {}
	public virtual void Uninit() {}
	public virtual void PreGameManagerStateIs( GameManager.State state ) {}
	public virtual void PostGameManagerStateIs( GameManager.State state ) {}

	public static void PreRegisterState( GameManager.State state )
	{
		foreach( BowlingActor actor in sActors )
		{
			actor.PreGameManagerStateIs( state );
		}
	}
	
	public static void PostRegisterState( GameManager.State state )
	{
		foreach( BowlingActor actor in sActors )
		{
			actor.PostGameManagerStateIs( state );
		}
	}
	
	/// <summary>
	/// Appends each registered actor's T component, when it has one, to the caller's list without
	/// clearing it first.
	/// </summary>
	public static void GetComponentsInList< T >( List< T > list ) where T : Component
	{
		foreach( BowlingActor actor in sActors )
		{
			T comp = actor.GetComponent< T >();
			if( comp != null )
			{
				list.Add( comp );
			}			
		}
	}
}
