using UnityEngine;

//
//  What a login of the login2 list holds: its name, the address and the account, and its image
//
public class syvelinLogin2ItemProperties
{
	public string		name = string.Empty;
	public string		ipAddress = string.Empty;
	public string		userName = string.Empty;
	public string		password = string.Empty;
	public Texture2D	texture;

	public syvelinLogin2ItemProperties()
	{
	}

	public syvelinLogin2ItemProperties(syvelinLogin2ItemProperties oOther)
	{
		name = oOther.name;
		ipAddress = oOther.ipAddress;
		userName = oOther.userName;
		password = oOther.password;
		texture = oOther.texture;
	}
}
