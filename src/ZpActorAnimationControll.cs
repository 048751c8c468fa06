/*
 * Provides an on-screen debug panel for previewing animation clips on a character object and a
 * vehicle object. SetAnimation stores an object with its Animation component and selects which of
 * the two lists the panel shows. OnGUI draws buttons along the bottom that set loop or once
 * playback on both objects, switch between the character and the vehicle, and broadcast
 * part-transform events. A scrolling column on the right lists clip names and cross-fades to the
 * clicked one, but only while the static is_active_actor flag is true.
 */
using UnityEngine;

public class ZpActorAnimationControll : MonoBehaviour
{
	////////////////////////////////////////////////////////////////////
	// Active Animation class
	////////////////////////////////////////////////////////////////////
	private class ZpAnimation
	{
		/// <summary>
		/// Create sets every field except m_QuitLoop, which keeps its default of false.
		/// </summary>
		public ZpCharacterAnimation.AnimationID 	m_ID;
		public string 								m_Target;
		public WrapMode 							m_Mode;
		public int 									m_Priority;
		public float 								m_BlendTime;
		public bool									m_QuitLoop;

		public static ZpAnimation Create(ZpCharacterAnimation.AnimationID InID, string InTarget, WrapMode InMode, int InPriority, float InBlendTime) {
			return new ZpAnimation {
				m_ID = InID,
				m_Target = InTarget,
				m_Mode = InMode,
				m_Priority = InPriority,
				m_BlendTime = InBlendTime,
			};
		}
	}

	////////////////////////////////////////////////////////////////////

	public Animation character_ani_;
	public GameObject character_obj_ani;
	public Animation vehicle_ani_;
	public GameObject vehicle_obj_ani;

	bool is_character_animation_play;
	string current_character_animation;
	string current_vehicle_animation;
	
	bool isAniLoop;

	/// <summary>
	/// Static, so the scroll offset survives between frames and is shared by all instances.
	/// </summary>
	static Vector2 pt_scrl_ = new Vector2(0f, 0f);
	public static bool is_active_actor = false;



	void Awake()
	{
		character_ani_	= new Animation();
		vehicle_ani_	= new Animation();

		// Publishes this instance through a static field on ZpActorAnimationUtilty.
		ZpActorAnimationUtilty.character_controll_ = this;
	}

	/// <summary>
	/// The most recent call decides which list OnGUI shows: a character call selects the character
	/// list and a vehicle call selects the vehicle list.
	/// </summary>
	public void SetAnimation(GameObject obj, bool is_character) {
		if( is_character ) { 
			character_obj_ani	= obj;
			character_ani_		= character_obj_ani.GetComponent<Animation>();
			is_character_animation_play = true;
		}
		else
		{
			vehicle_obj_ani	= obj;
			vehicle_ani_	= vehicle_obj_ani.GetComponent<Animation>();
			is_character_animation_play = false;
		}
	}
	
	void OnGUI()	{
		GUILayout.BeginHorizontal();
		{
			// Green marks the active wrap mode. isAniLoop only colours the buttons and is not
			// applied to objects assigned later.
			GUI.color = isAniLoop ? Color.green : Color.white;
			// Loop and Once write the wrap mode on each object that is set.
			if ( GUI.Button(new Rect(20, Screen.height-60, 100, 30),"Ani Loop") ) {
				isAniLoop = true;
				if( character_obj_ani != null ) character_obj_ani.animation.wrapMode = WrapMode.Loop;
				if( vehicle_obj_ani != null ) vehicle_obj_ani.animation.wrapMode = WrapMode.Loop;
			}
			
			GUI.color = !isAniLoop ? Color.green : Color.white;
			if ( GUI.Button(new Rect(150, Screen.height-60, 100, 30),"Ani Once") ) {
				isAniLoop = false;
				if( character_obj_ani != null ) character_obj_ani.animation.wrapMode = WrapMode.Once;
				if( vehicle_obj_ani != null ) vehicle_obj_ani.animation.wrapMode = WrapMode.Once;
			}

			// The character/vehicle toggle appears only when both objects are set. Otherwise the
			// list follows the last SetAnimation call.
			if( character_obj_ani != null && vehicle_obj_ani != null ) {
				GUI.color = !is_character_animation_play ? Color.red : Color.blue;
				if( GUI.Button(new Rect(300, Screen.height-60, 100, 30), is_character_animation_play ? "Character Ani" : "Vehicle Ani") ) {
					is_character_animation_play = !is_character_animation_play;
				}
			}

			// The transform buttons need a vehicle and ZpActorAnimationUtilty.IsTransferParts() to
			// be true. Begin and End broadcast the same event with true and false.
			if( vehicle_obj_ani != null && ZpActorAnimationUtilty.IsTransferParts() && GUI.Button(new Rect(450, Screen.height-60, 70, 30),"BeginTransform"))
				ZpEventListener.Broadcast("EVENT_ANIM_PART_BOOST_ACTIVATE", true, null);
			if( vehicle_obj_ani != null && ZpActorAnimationUtilty.IsTransferParts() && GUI.Button(new Rect(550, Screen.height-60, 70, 30),"EndTransform"))
				ZpEventListener.Broadcast("EVENT_ANIM_PART_BOOST_ACTIVATE", false, null);
			if( vehicle_obj_ani != null && ZpActorAnimationUtilty.IsTransferParts() && GUI.Button(new Rect(650, Screen.height-60, 70, 30),"PlayonceTransform"))
				ZpEventListener.Broadcast("EVENT_ANIM_PART_BODY_ACTIVATE_ONCE");
		}
		GUILayout.EndHorizontal();

		GUI.color = Color.white;
		GUILayout.BeginArea(new Rect(Screen.width - 150, 0f, 150f, Screen.height));
		{
			pt_scrl_ = GUILayout.BeginScrollView(pt_scrl_, GUILayout.Width(0), GUILayout.Height(Screen.height));
			if( is_active_actor )
			{
				if(is_character_animation_play)
				{
					// Iterating an Animation component yields one AnimationState per clip, so each
					// clip gets a button.
					foreach(AnimationState state in character_ani_)
					{
						GUILayout.BeginHorizontal();
						{
							GUI.color = current_character_animation == state.name ? Color.green : Color.white;
							if(GUILayout.Button(state.name.ToString()))
							{
								current_character_animation	= state.name;
								// Cross-fades on the stored object's Animation component, which is
								// the same component SetAnimation assigned to character_ani_. The
								// remembered name turns that button green.
								character_obj_ani.animation.CrossFade(state.name);
							}
						}
						GUILayout.EndHorizontal();
					}
				}
				else
				{
					foreach(AnimationState state in vehicle_ani_)
					{
						GUILayout.BeginHorizontal();
						{
							GUI.color = current_vehicle_animation == state.name ? Color.green : Color.white;
							if(GUILayout.Button(state.name.ToString()))
							{
								current_vehicle_animation	= state.name;
								vehicle_obj_ani.animation.CrossFade(state.name);
							}
						}
						GUILayout.EndHorizontal();
					}
				}
			}
			GUILayout.EndScrollView();
		}
		GUILayout.EndArea();
	}
}
