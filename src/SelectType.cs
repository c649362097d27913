/*
 * Holds the on/off state of the card, equipment and shop-item filter checkboxes in one shared
 * instance, mirrors it to PlayerPrefs under the PR_* keys, and applies it to NGUI UICheckbox
 * arrays. Until InitSelectType runs, every value is 0 and every box shows as checked.
 */
using UnityEngine;
using LitJson;

//选择页面中checkbox状态管理类
public class SelectType {

	public int[] m_arrCardSelect = new int[5];//卡牌属性数组
	public int[] m_arrEquipSelect = new int[5];//装备属性数组
	public int[] m_arrItemSelect = new int[2];//商店物品类型数组
       
	//变量存储
	private static SelectType objInstance = null;
	/// <summary>
	/// Each key array lines up index by index with its value array and must be at least as long, or
	/// InitSelectType throws.
	/// </summary>
	public static string[] PR_CARDSELECT = new string[] {"PR_CARDSELECT1", "PR_CARDSELECT2", "PR_CARDSELECT3", "PR_CARDSELECT4", "PR_CARDSELECT5" };
	public static string[] PR_EQUIPSELECT = new string[] { "PR_EQUIPSELECT1", "PR_EQUIPSELECT2", "PR_EQUIPSELECT13", "PR_EQUIPSELECT4", "PR_EQUIPSELECT5" };
	public static string[] PR_ITEMSELECT = new string[]{ "PR_ITEMSELECT1", "PR_ITEMSELECT2"};
    public static SelectType GetInstance()
	{
	    // Created on the first call; every caller shares this one instance.
	    if (objInstance == null)
	    {
		    objInstance = new SelectType();
	    }
	    return objInstance;    
	}
	//概述：初始化Selecttype

	public void InitSelectType(){

		for(int i=0; i<m_arrCardSelect.Length; i++){

			// A stored value wins; a missing key is written with the current in-memory value,
			// which is 0 unless it was changed earlier.
			if(PlayerPrefs.HasKey(PR_CARDSELECT[i])){
				m_arrCardSelect[i] = PlayerPrefs.GetInt(PR_CARDSELECT[i]);
			}else{
				PlayerPrefs.SetInt(PR_CARDSELECT[i], m_arrCardSelect[i]);
			}
		}
		for(int i=0; i<m_arrEquipSelect.Length; i++){
			
			if(PlayerPrefs.HasKey(PR_EQUIPSELECT[i])){
				m_arrEquipSelect[i] = PlayerPrefs.GetInt(PR_EQUIPSELECT[i]);
			}else{
				PlayerPrefs.SetInt(PR_EQUIPSELECT[i], m_arrEquipSelect[i]);
			}
		}

		for(int i=0; i<m_arrItemSelect.Length; i++){
			
			if(PlayerPrefs.HasKey(PR_ITEMSELECT[i])){
				m_arrItemSelect[i] = PlayerPrefs.GetInt(PR_ITEMSELECT[i]);
			}else{
				PlayerPrefs.SetInt(PR_ITEMSELECT[i], m_arrItemSelect[i]);
			}
		}
		
	}


	public void InitSelectCard(UICheckbox[] _checkboxs){
		for (int i = 0; i < _checkboxs.Length; i++) {
			// 0 means checked. The stored array is indexed by checkbox position, so passing more
			// than 5 checkboxes throws.
			if(m_arrCardSelect[i] == 0){
				_checkboxs[i].isChecked = true;
			}else{
				_checkboxs[i].isChecked = false;
			}
		}
	}

    public void ResetSelectCard(UICheckbox[] _checkboxs)
    {
        for (int i = 0; i < _checkboxs.Length; i++)
        {
            // Only turns boxes on; boxes whose value is non-zero keep whatever state they already
            // have.
            if (m_arrCardSelect[i] == 0)
            {
                _checkboxs[i].isChecked = true;
            }
        }
    }

	public void InitSelectEquip(UICheckbox[] _checkboxs){

		for (int i = 0; i < _checkboxs.Length; i++) {
			if(m_arrEquipSelect[i] == 0){
				_checkboxs[i].isChecked = true;
			}else{
				_checkboxs[i].isChecked = false;
			}
		}
	}

	//初始化选择物品界面

	public void InitSelectItem(UICheckbox[] _checkboxs){

		for (int i = 0; i < _checkboxs.Length; i++) {
			// The item array has only 2 entries, so at most 2 checkboxes may be passed.
			if(m_arrItemSelect[i] == 0){
				_checkboxs[i].isChecked = true;
			}else{
				_checkboxs[i].isChecked = false;
			}
		}
	}


}
