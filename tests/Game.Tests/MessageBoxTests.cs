/*
 * Checks the shared message boxes reached through CommonData. A confirm box shows the given table
 * text, and its first button calls the named method on the target object. An error box is still up
 * after 1.5 seconds and is hidden by 2.1 seconds.
 */
using UnityEngine;
using Xunit;

public class MessageBoxTests
{
	[Fact]
	public void BoxShowsTableTextAndItsButtonCallsTheTarget()
	{
		using (Game game = new Game())
		{
			MessageBoxCtr boxes = game.Get<CommonData>().msgBoxCtr;
			string text = game.Get<LoadData>().MsgBoxInfoList[MsgBoxInfo.QuitGame].Content;
			Assert.False(boxes.SureMsgBox.MsgBoxMainObj.activeSelf);
			Target target = new GameObject("target").AddComponent<Target>();
			boxes.ShowMessageBox(MessageBoxEnum.Type_Sure, text, target.gameObject, "Confirm");
			Assert.True(boxes.SureMsgBox.MsgBoxMainObj.activeSelf);
			Assert.Equal(text, boxes.SureMsgBox.Content.text);
			boxes.SureMsgBox.Btn[0].gameObject.SendMessage("OnClick");
			Assert.Equal(1, target.calls);
		}
	}

	[Fact]
	public void ErrorBoxHidesAfterTwoSeconds()
	{
		using (Game game = new Game())
		{
			MessageBoxCtr boxes = game.Get<CommonData>().msgBoxCtr;
			boxes.ShowMessageBox(MessageBoxEnum.Type_Error, "x");
			game.Run(1.5f);
			Assert.True(boxes.ErrorMsgBox.MsgBoxMainObj.activeSelf);
			// 1.5 + 0.6 = 2.1 seconds in all, which brackets a two-second hide delay.
			game.Run(0.6f);
			Assert.False(boxes.ErrorMsgBox.MsgBoxMainObj.activeSelf);
		}
	}
}

public class Target : MonoBehaviour
{
	public int calls;

	void Confirm() { calls++; }
}
