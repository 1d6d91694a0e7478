/*
 * On click, opens the device's mail client through a mailto URI. The URI is prefilled with a
 * feedback subject and a body listing the device model, graphics device, operating system and app
 * version.
 */
using UnityEngine;
using System;
using System.Xml.XPath;

public class Email : MonoBehaviour 
{
	string MailToAddress="support@mailhost.example";
	string Subject="雷电3D_反馈";
	string Content=string.Empty;
	
	public	void	SendEmail()
	{                
		Content="\r\n\r\n\r\n————————————————\r\n设备名：" + SystemInfo.deviceModel + "\r\n显卡信息：" + SystemInfo.graphicsDeviceName + "\r\n系统信息：" + SystemInfo.operatingSystem;			
		Content+="\r\n软件版本：1.0.0";				
		// The body, subject and address are URL-escaped so line breaks and Chinese text survive
		// inside the URI.
		Content=WWW.EscapeURL(Content);		
		string subject=WWW.EscapeURL(Subject);
		string mailTo=WWW.EscapeURL(MailToAddress);                String uriString=string.Format("mailto:{0}?subject={1}&body={2}",mailTo,subject,Content);
		uriString="mailto:"+mailTo+"?subject="+subject+"&body="+Content;                
		Application.OpenURL( uriString );		
		
		
		
	}
	
	void OnClick()
	{
		// A disabled component ignores clicks.
		if(enabled){				
			SendEmail();		
		}
	}
}
