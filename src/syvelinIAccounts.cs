/*
 * Read-only access to all stored accounts, the favorites and a default account.
 */
using System.Collections;
using System.Collections.Generic;

public interface syvelinIAccounts
{
	//
	// data
	//
	IList<syvelinIAccount> favoriteAccounts
	{
		get;
	}
	IList<syvelinIAccount> accounts
	{
		get;
	}

	syvelinIAccount defaultAccount
	{
		get;
	}
};
