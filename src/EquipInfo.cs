/*
 * Shows the equipment info popup for a clicked equipment slot. EquipClick reads the clicked
 * object's parent name as a server ID and resolves the owned equipment through LocatValue. It then
 * fetches the static stats from LoadData and passes them to SetEquipData, which fills the shared
 * panel singletons PannalPinZhi, PannalWuqi, PannalFangju and PannalZuoji. Start must already have
 * cached the LocatValue, LoadData and BagControl components from the "DontDestory" and
 * "MessageMain" objects when a click arrives.
 */
using UnityEngine;
using LitJson;
using UnityEngine.Internal;

//脚本作用：实现装备信息弹窗
public class EquipInfo : MonoBehaviour
{
    public GameObject PanelXMB;
	private GameObject zhuangbeixinxi;
	
	private UILabel xuQiuLV ;	
	private UILabel wuQiLV ;	
	private UILabel leiXing ;	
	private UILabel wuLiGongJi ;
	private UILabel wulifangyu ;
	private UILabel fasugongji ;	
	private UILabel fasufangyu ;	
	private UILabel mingzhong ;	
	private UILabel sudu ;	
	private UILabel miaoshu ;	
	private UILabel mingzi ;	
	private UISprite pinZhi ;	
	private string iconnName ;

	private LocatValue playerValue;
	private LoadData MyData;
    private BagControl bagControl;
        /// <summary>
    ///	搜索定义的组件，给各个属性赋值
    /// </summary>
	void Start ()
	{ 
		GameObject DontDestroy = GameObject.Find ("DontDestory");
		playerValue = DontDestroy.GetComponent<LocatValue> ();
		MyData = DontDestroy.GetComponent<LoadData> ();
        bagControl = GameObject.Find("MessageMain").GetComponent<BagControl>();
	}

    /// <summary>
    /// 装备点击，给物品赋值(和物品弹窗一样，通过的计算得到唯一的SeverID)，
    /// </summary>
    /// <param name="obj"></param>
    void EquipClick(GameObject obj )
	{
		// The parent's name must be an integer server ID; int.Parse throws on anything else,
		// before any lookup is tried.
		Transform father = obj.transform.parent;
		equip cardequip = null;
	    EquipData equipData = new EquipData();
        // The popup is activated before the lookup, so if GetZhuangBeiBySeverID returns false it
        // opens with whatever the panels showed last.
        bagControl.m_goEquiupInfo.SetActive(true);
		if( playerValue.GetZhuangBeiBySeverID(int.Parse(father.name),ref cardequip) == true)
		{
			MyData.GetEquip(cardequip.id,out equipData);
			SetEquipData(equipData);
		}
	}

    /// <summary>
    /// 给装备属性赋值
    /// </summary>
    /// <param name="data"></param>
   	void SetEquipData(EquipData data)
	{
        //这里不同的装备，属性内容不同，要单独设置
		PannalPinZhi.instance.xinxiwuqi.SetActive(false);
		// All three type panels are hidden first, so at most one is visible after the type checks
		// below. An unrecognised type leaves all three hidden while the shared fields are still
		// filled.
		PannalPinZhi.instance.xinxifangju.SetActive(false);
		PannalPinZhi.instance.xinxizuoji.SetActive(false);
		if( data.nType == (int)Property.EquipType.Wuqi)
		{
			PannalPinZhi.instance.xinxiwuqi.SetActive(true);
			//武器
            //物理攻击
			PannalWuqi.instance.wuligongji.text = data.nPhyAtk.ToString();
            //法术攻击
			PannalWuqi.instance.fashugongji.text = data.nMagAtk.ToString();
            //命中
			PannalWuqi.instance.mingzhong.text = data.fExact.ToString();
            //暴击
			PannalWuqi.instance.baojijilv.text = data.nCritical.ToString();
            //暴击伤害
			PannalWuqi.instance.baojishanghai.text = data.nCriticalAtk.ToString();
            //物理攻击
			PannalWuqi.instance.wuligongji.text = data.nPhyAtk.ToString(); 	
		}
		else if( data.nType == (int)Property.EquipType.Zhuangbei)
		{
			PannalPinZhi.instance.xinxifangju.SetActive(true);
			PannalFangju.instance.wulifangyu.text = data.nPhyDef.ToString();
			PannalFangju.instance.fashufangyu.text = data.nMagDef.ToString();
			PannalFangju.instance.shengming.text = data.nHP.ToString();
			PannalFangju.instance.shanbi.text = data.dodge.ToString();
			
		}
		// Type 3 is tested by its raw number in a separate if, showing the mount panel with speed,
		// hit, dodge and critical damage.
		if( data.nType == 3)
		{
			PannalPinZhi.instance.xinxizuoji.SetActive(true);
			PannalZuoji.instance.sudu.text = data.speed.ToString() ;
			PannalZuoji.instance.mingzhong.text = data.hitpercent.ToString();
			PannalZuoji.instance.shanbi.text = data.dodge.ToString();
			PannalZuoji.instance.baojishanghai.text = data.nCriticalAtk.ToString();

		}
		
		PannalPinZhi.instance.Icon.spriteName = data.strImg;
		PannalPinZhi.instance.xuQiuLV.text = data.nLvNeed.ToString();
		// The second level label is the required level plus 4, e.g. nLvNeed 10 shows 14.
		PannalPinZhi.instance.wuQiLV.text = (data.nLvNeed+4).ToString();
		PannalPinZhi.instance.miaoshu.text = data.describe.ToString();
		PannalPinZhi.instance.mingzi.text = data.strName.ToString();
		
		int quality = data.nQuality ;
		// Quality 1 to 5 selects frame sprite ICON_01 to ICON_05; any other value keeps the sprite
		// from the previously shown item.
		switch (quality) {
		case 1:
			//白
			PannalPinZhi.instance.pinZhi.spriteName = "ICON_01";
			break;
		case 2:
			//蓝
			PannalPinZhi.instance.pinZhi.spriteName = "ICON_02";
			break;
		case 3:
			//紫
			PannalPinZhi.instance.pinZhi.spriteName = "ICON_03";
			break;
		case 4:
			//橙
			PannalPinZhi.instance.pinZhi.spriteName = "ICON_04";
			break;
		case 5:
			//红
			PannalPinZhi.instance.pinZhi.spriteName = "ICON_05";
			break;
		default:
			break;
		}
	}
}
