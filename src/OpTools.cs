/*
 * Builds the JSON request sent to the operator service: a Body with both OEM flags at 0 and event
 * logging switched on, and a Head carrying the caller's IMEI, device and game version.
 */
using WyrmTale;
using System.Text;
public class OpTools{
	public const string OPUrl = "http://opsdk.example:48080/OperaAdmin/protocol.do";
	
	public static JSON CreatOPJson(StringBuilder IMEI, StringBuilder DEVICE,StringBuilder GAME_VERSION)
	{
		JSON json = new JSON();
		
		JSON Body = new JSON();
		JSON OEM = new JSON();
		OEM["existOEM"] = 0;
		OEM["existGame"] = 0;
		JSON LogEvent = new JSON();
		LogEvent["IsOpen"] = 1;
		Body["OEM"] = OEM;
		Body["LogEvent"] = LogEvent;
		
		JSON Head = new JSON();
		// Every other Head field is a fixed value, so one payload layout serves every call.
		Head["imsi"] = string.Empty;
		Head["oS"] = "ios";
		Head["device"] = DEVICE.ToString();
		Head["oPSDKVersion"] = "1.1";
		Head["gameID"] = 45;
		Head["protocolVersion"] = "1.1";
		Head["oSVersion"] = 0;
		Head["channelID"] = 10008;
		Head["imei"] = IMEI.ToString();
		Head["gameVersion"] = GAME_VERSION.ToString();
		
		
		json["Body"] = Body;
		json["Head"] = Head;
		return json;
	}
}
