using UnityEngine;


/// <summary>
/// State 0 is idle, 1 fades in while sliding down from 20 units above rest, and 2 fades out in
/// place.
/// </summary>
public class ZpGUIAlphaDownTextAni : MonoBehaviour {

	private float			target;
	private float			targetAlpha;
	private int			state = 0 ;
	
	private UISprite		spr;
	private Vector3		pos = new Vector3();


	/// <summary>
	/// The rest position and spr are set here. StartAni, ReSet and DisAppear need spr, so they must
	/// run after Start.
	/// </summary>
	void Start () 
	{
		// 최초 위치 세팅
		pos.x = transform.localPosition.x;
		pos.y = transform.localPosition.y;
		pos.z = transform.localPosition.z;		
		
		spr = gameObject.GetComponent<UISprite>();
		spr.enabled = false;
		state = 0;
	
	}
	
	void Update () 
	{
	
	
	if( state == 1 )				// 1 == 시작
			{
		
				// y축 으로 이동 및 알파값 세팅
				float speed = Time.deltaTime * 100f;
				float speedAlpha = Time.deltaTime * 3f;
				
				target -= speed;		//y축 이동 
				targetAlpha += speedAlpha;		//알파값 잡고 
		
				// 값에 대해서 안전 처리.
				if(target < pos.y ){
					target = pos.y;
				}
							
				//점점 등장하다가. 
				if(targetAlpha >= 1f){
					state = 0;						// 있던 자리로 돌아가고. 	더이상 하지 않음.	
					transform.localPosition = new Vector3(pos.x , pos.y ,pos.z);		// 위치 뭔가 이상할 떈 다시 원 위치로
					ReSetCurColor(1f);							// 스프라이트 색상을 셋팅해 준다.
				}else{
					transform.localPosition = new Vector3(pos.x , target ,pos.z);	
					ReSetCurColor(targetAlpha);							// 스프라이트 색상을 셋팅해 준다.
				}		
	
			}else if(state == 2)		// 2 사라짐			
			{	
				float speedAlpha = Time.deltaTime * 3f;
				targetAlpha -= speedAlpha ;
				
				if(	targetAlpha <= 0f){
					state = 0;
					spr.enabled = false;
				}else{
					ReSetCurColor(targetAlpha);
				}	
		}
	
	}
	
	public void StartAni(){
		state = 1;
		spr.enabled = true;
		target = pos.y + 20;
		targetAlpha = 0;
		transform.localPosition = new Vector3(pos.x , target ,pos.z);	
		ReSetCurColor(targetAlpha);	
	}
	
	public	void ReSet (){
		spr.enabled = false;
		state = 0;
	}
	
	
	/// <summary>
	/// Always fades from full alpha whatever the current alpha is. The sprite is disabled after
	/// about 0.33 s.
	/// </summary>
	public	void DisAppear(){
		targetAlpha = 1f;
		state = 2;
	}
	
		
	/// <summary>
	/// Resets the sprite color to white with the given alpha.
	/// </summary>
	/// <param name='Alpha'>
	/// Alpha.
	/// </param>
	private void ReSetCurColor(float Alpha)
	{
		Color m_tex_level_color_new = spr.color;
		
		m_tex_level_color_new.r = 1f;
		m_tex_level_color_new.g = 1f;
		m_tex_level_color_new.b = 1f;
		m_tex_level_color_new.a = Alpha;
		spr.color = m_tex_level_color_new;
	}
}
