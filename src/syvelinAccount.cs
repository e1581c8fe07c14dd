/**
 * \brief syvelinAccount holds one stored connection (login data and its resources).
 */
public class syvelinAccount : syvelinIAccount
{
	public string		name		{ get; set; }
	public string		host		{ get; set; }
	public string		user		{ get; set; }
	public string		password	{ get; set; }
	public bool			isFavorite	{ get; set; }
	public string		color		{ get; set; }
	public string		colorName	{ get; set; }
	public byte[]		image		{ get; set; }

	public override string ToString()
	{
		return name + " (" + user + "@" + host + ")";
	}
};
