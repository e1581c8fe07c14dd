/// <summary>
/// Account record with name, host, user, password, favorite flag, color, color name and image
/// bytes.
/// </summary>
public interface syvelinIAccount
{
	//
	// data
	//
	string		name
	{
		get; set;
	}

	string		host
	{
		get; set;
	}

	string		user
	{
		get; set;
	}

	string		password
	{
		get; set;
	}

	bool		isFavorite
	{
		get; set;
	}

	string		color
	{
		get; set;
	}

	string		colorName
	{
		get; set;
	}

	byte[]		image
	{
		get; set;
	}
};
