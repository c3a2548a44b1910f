/*
 * Keeps a world-space health slider and shield slider hovering over this object, and spawns short
 * floating popups for healing, damage, crits and dodges. LateUpdate places both sliders at the
 * fixed world height y and turns them to match the main camera's rotation. The SetHpScale and
 * SetHuDunScale ratio setters read the Soldier cached in Start, so they depend on Start having
 * run. Each popup method clones a prefab near hp_show at zero scale and chains DOTween steps:
 * grow, often shrink, rise, then destroy. Player's Boss_ShuaXin flag enlarges most popup sizes.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// 血量显示
/// </summary>
[RequireComponent(typeof(Soldier))]
public class HpSoldier : MonoBehaviour {


	public GameObject hp_show;				//血量显示
	public GameObject Hudun2;				//护盾显示
	public Slider slider;					//血量显示
	public Slider HuDun;					//护盾显示
	/// <summary>
	/// World Y for the health slider; the shield slider sits 0.3 above it. It is read but never
	/// written in this class, so it must be set from outside or in the Inspector.
	/// </summary>
	public float y;							//血量条高度
	/// <summary>
	/// While false, LateUpdate calls SetShow(false) every frame, so hp_show stays hidden until
	/// SetShow(true) is called.
	/// </summary>
	public bool Isshow;						//血量条是否显示
	public Soldier soldier;					//血量
	public GameObject mtext;				//文本伤害数值
	public GameObject Zhujiao;				//主角伤害
	public GameObject baoji;				//暴击
	public GameObject Shanbi;				//闪避
	public GameObject jiaxue;				//加血
	public GameObject mSkilltext;			//文本技能伤害
	
	/// <summary>
	/// Caches the Soldier guaranteed by RequireComponent; the ratio setters read it.
	/// </summary>
	void Start () {
		soldier = GetComponent<Soldier>();
	}

	public void SetHpScale( )
	{
		//只有玩家才会显示血量条
		if (gameObject.CompareTag ("Player")) {
			// The float cast keeps the division fractional when both fields are integers: life 30
			// of MaxLife 120 gives 0.25, not 0.
			slider.value = (float)soldier.life / soldier.MaxLife;
		}
	}

	public void SetHuDun(bool or)
	{
		Hudun2.SetActive (or);
	}

	public void SetHuDunScale()
	{

		// When the shield is used up, the Buff on the scene object named InitBuff is told to close
		// it, and the slider value is left as it was.
		if(soldier.HuDun <= 0)
		{
		
			GameObject Init = GameObject.Find("InitBuff");

			Init.GetComponent<Buff>().CloseHuDun();

			return;
		}
		// For example, HuDun 50 of MaxHuDun 200 sets 0.25.
		HuDun.value = (float)soldier.HuDun / soldier.MaxHuDun;
	}

	public void SetShow(bool show)
	{
		// hp_show may be unassigned; the flag is still stored so LateUpdate follows it.
		if(hp_show != null)
		{
			hp_show.SetActive(show);
		}
		
		Isshow = show;
	}

	/// <summary>
	/// LateUpdate runs after every Update, so the bars follow the object's final position for the
	/// frame.
	/// </summary>
	void LateUpdate () 
	{	
		//人物是玩家身上有盾牌银气，并且buff包已经生成了
		if(gameObject.tag == "Player" && Player.GetInstance().buff_HuDunBool)
		{
			// Only X and Z follow the object; the height is fixed at y + 0.3. Copying the camera
			// rotation keeps the bar facing the view.
			HuDun.transform.position = new Vector3( transform.position.x, y + 0.3f, transform.position.z );
			HuDun.transform.rotation = Camera.main.transform.rotation;
		}
		
		if (Isshow) 
		{
			if(slider != null)
			{
				slider.transform.position = new Vector3( transform.position.x, y, transform.position.z );
				slider.transform.rotation = Camera.main.transform.rotation;
			}
		} 
		else
		{
			// Hides hp_show again on every frame while Isshow is false.
			SetShow(false);
		}
	}
	
	//加血值
	public void SetJiaXue(int harm)
	{
		//加载了主角受伤创建文本创建的位置信息
		Vector3 v = new Vector3( hp_show.transform.position.x-0.5f, hp_show.transform.position.y + 1.0f, hp_show.transform.position.z );
		
		// The clone starts 0.5 left of and 1 above hp_show, with no parent, so the localPosition
		// write on the next line sets its world position.
		GameObject text = Instantiate( jiaxue, v, hp_show.transform.rotation ) as GameObject;
		
		text.transform.localPosition = new Vector3( v.x, v.y, v.z );
		// SetParent keeps the world position by default, so the popup stays where it spawned but
		// now moves with hp_show.
		text.transform.SetParent( hp_show.transform );
		
		// Starts invisible. It grows to 0.9 in 0.1s, shrinks to 0.5 in 0.2s, rises over 0.8s to
		// 2.5 above hp_show's Y when the rise begins, then is destroyed: about 1.1s in all.
		text.transform.localScale = Vector3.zero;
		
		//数字变大
		text.gameObject.GetComponent<Text>().rectTransform.DOScale(new Vector3(0.9f,0.9f,0.9f),0.1f).onComplete=()=>{
			
			//缩小到合适大小
			text.gameObject.GetComponent<Text>().rectTransform.DOScale(new Vector3(0.5f,0.5f,0.5f),0.2f).onComplete=()=>{
				
				//然后上升
				text.gameObject.GetComponent<Text>().rectTransform.DOMoveY( hp_show.transform.position.y+2.5f,0.8f,false ).onComplete=()=>{
					
					//然后销毁
					Destroy( text );
				};
			};
		};
		
		// The label is written after the tweens are built; the tweens only change scale and Y.
		text.gameObject.GetComponent<Text>().text = "+" + harm.ToString();
	}

	public void SetHarm( int harm )
	{
		//加载了主角受伤创建文本创建的位置信息
		Vector3 v = new Vector3( hp_show.transform.position.x-0.5f, hp_show.transform.position.y + 1.0f, hp_show.transform.position.z );
		
		// Same spawn and animation pattern as SetJiaXue, using the mtext prefab. Only the sizes
		// depend on Boss_ShuaXin.
		GameObject text = Instantiate( mtext, v, hp_show.transform.rotation ) as GameObject;
		
		text.transform.localPosition = new Vector3( v.x, v.y, v.z );
		text.transform.SetParent( hp_show.transform );
		
		text.transform.localScale = Vector3.zero;

		float Zsize = 0;

		// Flag false grows to 0.35; flag true grows to 0.8.
		if(Player.GetInstance().Boss_ShuaXin == false)
		{
			Zsize = 0.35f;
		}
		else
		{
			Zsize = 0.8f;
		}

		
		//数字变大
		text.gameObject.GetComponent<Text>().rectTransform.DOScale(new Vector3(Zsize,Zsize,Zsize),0.1f).onComplete=()=>{

			// The flag is read again inside the callback, 0.1s later, so the shrink size (0.15 or
			// 0.4) follows its value at that moment.
			float YSize = 0;
			
			if(Player.GetInstance().Boss_ShuaXin == false)
			{
				YSize = 0.15f;
			}
			else
			{
				YSize = 0.4f;
			}


			//缩小到合适大小
			text.gameObject.GetComponent<Text>().rectTransform.DOScale(new Vector3(YSize,YSize,YSize),0.2f).onComplete=()=>{
				
				//然后上升
				text.gameObject.GetComponent<Text>().rectTransform.DOMoveY( hp_show.transform.position.y+2.5f,0.8f,false ).onComplete=()=>{
					
					//然后销毁
					Destroy( text );
				};
			};
		};
		
		text.gameObject.GetComponent<Text>().text = harm.ToString();
	}
	
	//创建主角伤害
	public void SetHarmPlayer( int harm )
	{
		//加载了主角受伤创建文本创建的位置信息
		Vector3 v = new Vector3( hp_show.transform.position.x-0.5f, hp_show.transform.position.y + 1.0f, hp_show.transform.position.z );
		
		// Zhujiao popup with fixed sizes: it grows to 0.8, then shrinks to 0.4, whatever the flag
		// says.
		GameObject text = Instantiate( Zhujiao, v, hp_show.transform.rotation ) as GameObject;
		
		text.transform.localPosition = new Vector3( v.x, v.y, v.z );
		text.transform.SetParent( hp_show.transform );
		
		text.transform.localScale = Vector3.zero;
		
		//数字变大
		text.gameObject.GetComponent<Text>().rectTransform.DOScale(new Vector3(0.8f,0.8f,0.8f),0.1f).onComplete=()=>{
			
			//缩小到合适大小
			text.gameObject.GetComponent<Text>().rectTransform.DOScale(new Vector3(0.4f,0.4f,0.4f),0.2f).onComplete=()=>{
				
				//然后上升
				text.gameObject.GetComponent<Text>().rectTransform.DOMoveY( hp_show.transform.position.y+2.5f,0.8f,false ).onComplete=()=>{
					
					//然后销毁
					Destroy( text );
				};
			};
		};
		
		text.gameObject.GetComponent<Text>().text = harm.ToString();
	}
	
	//创建暴击
	public void SetHarmBaoJi( int harm )
	{

		//加载了主角受伤创建文本创建的位置信息
		Vector3 v = new Vector3( hp_show.transform.position.x-1f, hp_show.transform.position.y + 1.0f, hp_show.transform.position.z );
		
		// Spawns 1 unit left rather than 0.5. It animates more slowly: it grows over 0.2s and
		// rises over 1.2s.
		GameObject text = Instantiate( baoji, v, hp_show.transform.rotation ) as GameObject;
		
		text.transform.localPosition = new Vector3( v.x, v.y, v.z );
		text.transform.SetParent( hp_show.transform );
		
		text.transform.localScale = Vector3.zero;

		float Zsize = 0;
		
		// The flag doubles every size: grow 0.75 or 1.5, then shrink 0.35 or 0.7.
		if(Player.GetInstance().Boss_ShuaXin == false)
		{
			Zsize = 0.75f;
		}
		else
		{
			Zsize = 1.5f;
		}

		
		//数字变大
		text.gameObject.GetComponent<Text>().rectTransform.DOScale(new Vector3(Zsize,Zsize,Zsize),0.2f).onComplete=()=>{
			
			float YSize = 0;
			
			if(Player.GetInstance().Boss_ShuaXin == false)
			{
				YSize = 0.35f;
			}
			else
			{
				YSize = 0.7f;
			}

			
			//缩小到合适大小
			text.gameObject.GetComponent<Text>().rectTransform.DOScale(new Vector3(YSize,YSize,YSize),0.2f).onComplete=()=>{
				
				//然后上升
				text.gameObject.GetComponent<Text>().rectTransform.DOMoveY( hp_show.transform.position.y+2.5f,1.2f,false ).onComplete=()=>{
					
					//然后销毁
					Destroy( text );
				};
			};
		};
		
		text.gameObject.GetComponent<Text>().text = harm.ToString();
	}
	
	//创建闪避
	public void SetHarmShanbi()
	{
		// Returns without spawning when hp_show is unassigned.
		if(hp_show == null){
			return;
		}
		//加载了主角受伤创建文本创建的位置信息
		Vector3 v = new Vector3( hp_show.transform.position.x, hp_show.transform.position.y + 1.0f, hp_show.transform.position.z );
		
		// The Shanbi prefab is animated through an Image, not Text, so no number is written. It is
		// centred above hp_show.
		GameObject text = Instantiate( Shanbi, v, hp_show.transform.rotation ) as GameObject;
		
		text.transform.localPosition = new Vector3( v.x, v.y, v.z );
		text.transform.SetParent( hp_show.transform );
		
		text.transform.localScale = Vector3.zero;

		float Zsize = 0;
		
		// Grows to 0.25 or 0.5, then shrinks to 0.15 or 0.3, depending on the flag.
		if(Player.GetInstance().Boss_ShuaXin == false)
		{
			Zsize = 0.25f;
		}
		else
		{
			Zsize = 0.5f;
		}
		
		//数字变大
		text.gameObject.GetComponent<Image>().rectTransform.DOScale( new Vector3(Zsize,Zsize,Zsize),0.2f).onComplete=()=>{
			
			float YSize = 0;
			
			if(Player.GetInstance().Boss_ShuaXin == false)
			{
				YSize = 0.15f;
			}
			else
			{
				YSize = 0.3f;
			}


			
			//缩小到合适大小
			text.gameObject.GetComponent<Image>().rectTransform.DOScale(new Vector3(YSize,YSize,YSize),0.2f).onComplete=()=>{
				
				//然后上升
				text.gameObject.GetComponent<Image>().rectTransform.DOMoveY( hp_show.transform.position.y + 2.5f,1.2f,false ).onComplete=()=>{
					
					//然后销毁
					Destroy( text );
				};
			};
		};

	}

	//创建技能伤害
	public void SetSkillHarm(int harm)
	{
		//加载了主角受伤创建文本创建的位置信息
		Vector3 v = new Vector3( hp_show.transform.position.x, hp_show.transform.position.y + 1.0f, hp_show.transform.position.z );
		
		// Reuses mtext, centred above hp_show. It has two steps with no shrink: grow over 0.2s,
		// then rise to 2 above over 1s.
		GameObject text = Instantiate( mtext, v, hp_show.transform.rotation ) as GameObject;
		
		text.transform.localPosition = new Vector3( v.x, v.y, v.z );
		
		text.transform.localScale = Vector3.zero;

		float Zsize = 0;
		
		if(Player.GetInstance().Boss_ShuaXin == false)
		{
			Zsize = 0.25f;
		}
		else
		{
			Zsize = 0.5f;
		}

		
		//数字变大
		text.gameObject.GetComponent<Text>().rectTransform.DOScale(new Vector3(Zsize,Zsize,Zsize),0.2f).onComplete=()=>{
			
			//然后上升
			text.gameObject.GetComponent<Text>().rectTransform.DOMoveY( hp_show.transform.position.y+2f,1f,false ).onComplete=()=>{
				
				//然后销毁
				Destroy( text );
			};
		};
		
		text.gameObject.GetComponent<Text>().text = harm.ToString();
		
		// Parenting is done last, but world position is still kept, so the result matches
		// parenting first.
		text.transform.SetParent( hp_show.transform );
	}
	
	//技能暴击
	public void SetSkillBaoji(int harm)
	{
		//加载了主角受伤创建文本创建的位置信息
		Vector3 v = new Vector3( hp_show.transform.position.x, hp_show.transform.position.y+1.0f, hp_show.transform.position.z );
		
		// Reuses the baoji prefab with the same two-step animation and sizes as SetSkillHarm.
		GameObject text = Instantiate( baoji, v, hp_show.transform.rotation ) as GameObject;
		
		text.transform.localPosition = new Vector3( v.x, v.y, v.z );
		
		text.transform.localScale = Vector3.zero;

		float Zsize = 0;
		
		if(Player.GetInstance().Boss_ShuaXin == false)
		{
			Zsize = 0.25f;
		}
		else
		{
			Zsize = 0.5f;
		}
		
		//数字变大
		text.gameObject.GetComponent<Text>().rectTransform.DOScale( new Vector3(Zsize,Zsize,Zsize),0.2f).onComplete=()=>{
			
			//然后上升
			text.gameObject.GetComponent<Text>().rectTransform.DOMoveY( hp_show.transform.position.y + 2f,1f,false ).onComplete=()=>{
				
				//然后销毁
				Destroy( text );
			};
		};
		
		text.gameObject.GetComponent<Text>().text = harm.ToString();
		
		text.transform.SetParent( hp_show.transform );
	}
	
	
}
