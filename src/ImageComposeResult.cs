/*
 * An immutable result of an image compose step. It carries a result code, the produced GameObject
 * and a message, and ToString shows only the code and the message.
 */
using UnityEngine;

public class ImageComposeResult {
	private ResultCode resultCode;
	private GameObject file;
	private string msg;
	
	public ImageComposeResult(ResultCode resultCode, GameObject file, string msg){
		this.resultCode = resultCode;
		this.file = file;
		this.msg = msg;
	}

	public ResultCode getResultCode() {
		return this.resultCode;
	}

	public GameObject getFile() {
		return this.file;
	}

	public string getMsg() {
		return this.msg;
	}

    public override string ToString(){
		return "ImageComposeResult[resultCode=" + resultCode + ", msg='" + msg + "']";
	}
}
