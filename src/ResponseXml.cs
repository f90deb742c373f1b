/*
 * Holds a service response made of a code, a message and a uid, and writes them as an XmlResponse
 * with ServiceError and RequestInfo sections. The first constructor sets these values; the second
 * only keeps the trimmed raw text without parsing it.
 */
using UnityEngine;
using System;   
using System.Text;

public class ResponseXml {
	public string xml;	

	ServiceError serviceError = new ServiceError();

	public ResponseXml (string code, string message, string uid) {
		serviceError.code = code;
		serviceError.message = message;
		this.uid = uid;
	}

	public ResponseXml (string xml) {

		if (xml != null)xml = xml.Trim();
		this.xml = xml;
	}

	private string uid;

	public string getMessage () {
		if (serviceError == null) {
			return null;
		}
		return serviceError.message;
	}

	public string getCode () {
		if (serviceError == null) {
			return null;
		}
		return serviceError.code;
	}

	/// <summary>
	/// Success means the code is exactly "0". A null error object or a null code counts as failure.
	/// </summary>
	public bool isSucc () {
		return (serviceError != null && serviceError.code != null && serviceError.code.Equals("0"));
	}

	public string getUid () {
		return uid;
	}

	public string toString () {
		StringBuilder sb = new StringBuilder(); 
		return sb.ToString();
	} 

	/// <summary>
	/// A null code, message or uid appears as an empty element.
	/// </summary>
	public string toXml () {
		StringBuilder sb = new StringBuilder();
		sb.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\r\n"); 

		sb.Append("<XmlResponse>\r\n");
		sb.Append("\t<ServiceError>\r\n");
		sb.Append("\t\t<code>" + getCode() + "</code>\r\n");
		sb.Append("\t\t<message>" + getMessage() + "</message>\r\n");
		sb.Append("\t</ServiceError>\r\n");
		sb.Append("\t<RequestInfo>\r\n");
		sb.Append("\t\t<uid>" + uid + "</uid>\r\n");
		sb.Append("\t</RequestInfo>\r\n");
		sb.Append("</XmlResponse>\r\n");
		return sb.ToString();
	}
}
