/*
 * Animates an enemy's sprite. Start loads up to five frames from Resources and shows the first. A
 * coroutine then runs every frame: it mirrors the sprite when enemy.direction changes and steps
 * back and forth through the move or break frame range chosen by aiStatus. Frames stop advancing
 * during a cheat activation or a stop trap, and stay frozen in any other status.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EnemyAnimation : MonoBehaviour 
{

	[SerializeField]EnemyDataObject enemy;
	[SerializeField]Renderer objectRenderer;

	List<Texture2D> animationGif;

	[SerializeField]int move_FirstNumber = 0;
	[SerializeField]int move_EndNumber;

	[SerializeField]int break_FirstNumber = 0;
	[SerializeField]int break_EndNumber;
	public int imgNumber;

	[SerializeField]float move_clipSpeed;


	// Use this for initialization
	void Start () 
	{
		// Ranges are swapped into ascending order so Set_Texture can count up from first to end.
		if( move_FirstNumber > move_EndNumber )
		{
			Swap( ref move_EndNumber,  ref move_FirstNumber );
		}

		if( break_EndNumber < break_FirstNumber )
		{
			Swap( ref break_FirstNumber, ref break_EndNumber );
		}
		imgNumber = move_FirstNumber;
		animationGif = new List<Texture2D>();
		// Frames 1 to 5 are tried and missing images are skipped, so later frames shift down and
		// every range number must stay below the count loaded.
		for( int frame = 0; 5 > frame; frame++)
		{
			AddImage( enemy.Data.FileName, frame + 1 );
		}
		objectRenderer.material.mainTexture = animationGif[imgNumber];

		StartCoroutine( updates()) ;
		
	}
	void AddImage( string name, int number )
	{
		Texture2D img = Resources.Load<Texture2D>("Images/Enemies" + MakeFilePath.GetPath_Enemies( name, number ));

		if (null != img)
			animationGif.Add(img);
	
	}

	IEnumerator updates()
	{
		float time = 0;

		bool Toggled = false;

		var status = enemy.aiStatus;

		var direct = enemy.direction;

		while(true)
		{

			if( direct != enemy.direction )
			{
				direct = enemy.direction;
				Vector3 scale = transform.localScale;
				scale.x *= -1;
				transform.localScale = scale;
			}


			if(!CheatItemObject.Activated && enemy.trapType != ITEM_TYPE.TRAP_STOP)
			{
				time += Time.deltaTime;
			}
			
			switch( enemy.aiStatus )
			{
			case EnemyDataObject.AI_STATUS.MOVE:	
			case EnemyDataObject.AI_STATUS.TRAP:
				if( status != enemy.aiStatus )
				{
					status = enemy.aiStatus;
					imgNumber = move_FirstNumber;
					Toggled = false;
				}	
				Set_Texture( ref time, ref Toggled, move_FirstNumber, move_EndNumber );
				break;
				
			case EnemyDataObject.AI_STATUS.BREAK:
				if( status != enemy.aiStatus )
				{
					status = enemy.aiStatus;
					imgNumber = break_FirstNumber;
					Toggled = false;
				}
				Set_Texture( ref time, ref Toggled, break_FirstNumber, break_EndNumber );
				break;
			default:
				if( status != enemy.aiStatus )
				{
					status = enemy.aiStatus;
					imgNumber = move_FirstNumber;
					Toggled = false;
				}
				time = 0;
				break;
			}


				yield return null;
		}



	}
	
	void Swap(ref int a, ref int b)
	{
		int temp = a;
		a = b;
		b = temp;
	}

	/// <summary>
	/// Every move_clipSpeed seconds, for either range, steps one frame: up until EndNumber, then
	/// down until FirstNumber. For example, range 0..3 shows 0,1,2,3,2,1,0,1…; any time left over
	/// is dropped at each step.
	/// </summary>
	void Set_Texture( ref float time, ref bool Toggled,int FirstNumber, int EndNumber )
	{
		if ( time >= move_clipSpeed) 
		{
				time = 0;
				
				if( Toggled )
				{
					imgNumber--;
					if( imgNumber - FirstNumber == 0 )
					{
						Toggled = false;
					}
				}
				else if( EndNumber > imgNumber )
				{
					imgNumber++;
					if( EndNumber == imgNumber )
					{
						Toggled = true;
					}
				}

				objectRenderer.material.mainTexture = animationGif[imgNumber];
			
			}

	}

}
