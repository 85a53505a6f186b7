/*
 * Builds a floating battle number out of copies of m_sprite, placed left to right: an icon for
 * every type but ordinary, then for ordinary, crit and block hits a sign sprite plus one sprite
 * per digit. Each sprite's TweenScale first grows it from half to 1.5 times its size; half a
 * second later the tweens are restarted to shrink it to half, and the whole object is destroyed
 * 0.2 seconds after that. DoStart reads the damage type and the next queued value from the battle
 * manager and starts this sequence.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/**
 *  血量数字 
 */
public class HeadHurtNum:IBattleTip {
	public UISprite m_sprite;
	public enum DamageType
	{
		ORDINAY = 1,
		CRIT = 2,	//暴击
		DODGE = 3,	//闪避
		BLOCK = 4,	//格挡
		POISON = 5,	//中毒
		REPLY = 6	//回复
	}
	public enum DamgeHitType
	{
		Add,		//加血
		Minus		//减血
	}
	public IEnumerator SetData(DamageType type, int num, Transform parent, Vector3 pos)
	{
		return SetData(type, DamgeHitType.Add,  num,parent,pos);
	}
	public IEnumerator SetData(DamageType type, DamgeHitType damgeHitType, int num, Transform parent, Vector3 pos)
	{ 	
		// A value of 0 is raised to 1, so a zero value still yields a digit.
		if (num == 0) {
			num = 1;
		}
		List<UISprite> listSprite = new List<UISprite> ();
		
		gameObject.transform.parent = parent;
		gameObject.transform.position = pos;
		gameObject.transform.localScale = Vector3.one;
		// x is the running horizontal offset: each sprite is placed at x, then x moves on by a
		// multiple of that sprite's local X scale after MakePixelPerfect.
		float x = 0;
		string stype = null;
		switch (type) {
		case DamageType.CRIT:
			stype = "nocrit";
			break;
		case DamageType.BLOCK:
			stype = "noblock";
			break;
		case DamageType.DODGE:
			stype = "nododge";
			break;
		case DamageType.POISON:
			stype = "poisoning";
			break;
		case DamageType.REPLY:
			stype = "recover";
			break;
		default :
			break;
		}
		//除了普通外，显示类型图标
		if (type != DamageType.ORDINAY) {
			UISprite sprite = Instantiate(m_sprite) as UISprite;
			sprite.transform.parent = gameObject.transform;
			sprite.transform.localPosition = new Vector3(x, 0, 0);
			sprite.spriteName = stype;
			sprite.MakePixelPerfect();
			x = sprite.transform.localScale.x  + x;
			listSprite.Add(sprite);
		}

		//除了闪避，中毒，回复
		if (type != DamageType.DODGE && type != DamageType.POISON
		    && type != DamageType.REPLY)
        {
			UISprite spriteMinus = Instantiate (m_sprite) as UISprite;
			spriteMinus.transform.parent = gameObject.transform;
			spriteMinus.transform.localPosition = new Vector3 (x, 0, 0);
			spriteMinus.spriteName = string.Format ("nor_{0}", 11);
			spriteMinus.MakePixelPerfect ();
			// The sign leaves a gap three of its widths wide, while each digit advances x by 1.5
			// of its own widths.
			x = spriteMinus.transform.localScale.x * 3 + x;
			listSprite.Add (spriteMinus);

			// Abs means the sign of num does not change the digits shown; each entry i becomes the
			// sprite nor_0i, so an entry of 7 yields nor_07.
			int[] Hamge = StaticTool.GetIntGroud(Mathf.Abs(num));
			
			foreach (int i in Hamge) {

				UISprite sprite =Instantiate (m_sprite) as UISprite;
				sprite.transform.parent = gameObject.transform;
				sprite.transform.localPosition = new Vector3 (x, 0, 0);
				sprite.spriteName = string.Format ("nor_0{0}", i);
				sprite.MakePixelPerfect ();
				x = sprite.transform.localScale.x * 1.5f + x;
				listSprite.Add (sprite);

			}
		}
		foreach (UISprite sprite in listSprite) {
			sprite.MakePixelPerfect();
		} 
				Vector3 scale;
				scale = new Vector3();
				
		scale = listSprite [0].gameObject.transform.localScale;
		foreach (UISprite sprite in listSprite) {
			// Every copy of m_sprite must carry a TweenScale, or this access throws.
			TweenScale tweenScale = sprite.gameObject.GetComponent<TweenScale>();
			tweenScale.duration = 0.3f;

			Vector3 scaleV3 = sprite.gameObject.transform.localScale;
			sprite.gameObject.GetComponent<TweenScale> ().from = scaleV3/2f;
			sprite.gameObject.GetComponent<TweenScale> ().to = scaleV3 *1.5f;

		} 
		// After 0.5 s, each tween is restarted from the sprite's current scale to half of that
		// scale.
		yield return new WaitForSeconds(0.5f);
		foreach (UISprite sprite in listSprite) {

			Vector3 scaleV3 =sprite.gameObject.transform.localScale;
			TweenScale tweenScale = sprite.gameObject.GetComponent<TweenScale>();
			tweenScale.Reset();
			tweenScale.Play(true);
			tweenScale.duration = 0.3f;
			tweenScale.from = scaleV3;
			tweenScale.to = scaleV3/2f;

		} 
		yield return new WaitForSeconds(0.2f);
		// Destroying this object also removes the child sprites.
		Destroy (gameObject);
	}
	public override void DoStart ()
	{
		// A dodge is shown with value 0, which is raised to 1 but never drawn, and takes nothing
		// from the queue; any other type needs a queued value, which is dequeued, shown and passed
		// to SetHpSprite. If the queue is empty, nothing appears.
		DamageType type = MainScript.GetAnchor.GetComponent<BattleHandle>().GetManager()._damageType;
		if(type == DamageType.DODGE)
		{
			StartCoroutine (SetData(type, 0, GameObject.Find("System/UICamera/Anchor").transform, _pos));
		}
		else if(MainScript.GetAnchor.GetComponent<BattleHandle>().GetManager()._hurtQueue.Count>0)
		{
		    int yuanshiShuzhi=MainScript.GetAnchor.GetComponent<BattleHandle>().GetManager()._hurtQueue.Dequeue();
		    StartCoroutine (SetData(type, yuanshiShuzhi, GameObject.Find("System/UICamera/Anchor").transform, _pos));
		    MainScript.GetAnchor.GetComponent<BattleHandle>().SetHpSprite(yuanshiShuzhi);
		}
	}
}
