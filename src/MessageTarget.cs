/*
 * On Start, points this object's Press component at the persistent "DontDestory" object, so button
 * messages reach a manager that survives scene loads.
 */
using UnityEngine;

//给按钮的目标赋值为DontDestroy(用于消息发送管理)
//因为按钮在各个场景中，
//而这些场景是通过加载实现切换的，如果想要不更换引用场景里的物体，
//就需要先将场景里的物体从根目录中选择出来，再将该物体可以移动到不更换引用的位置（如UIROOT）
//然后通过这样的脚本，可以直接让场景中的按钮目标指向不更换物体
public class MessageTarget : MonoBehaviour {

	void Start () {
        //默认的消息发送管理
        GetComponent<Press>().target = GameObject.Find("DontDestory");
	}
}
