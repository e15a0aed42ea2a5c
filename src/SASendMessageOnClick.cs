/*
 * On click, calls MethodName on Reciver's components, with no error if none has it.
 */
using UnityEngine;

public class SASendMessageOnClick : SAOnClickAction {

	public GameObject Reciver;
	public string MethodName;

	protected override void OnClick (){
		Reciver.SendMessage(MethodName, SendMessageOptions.DontRequireReceiver);
	}
}
