/*
 * Keeps an in-memory view of stored login accounts as a favorites list, a non-favorites list and a
 * map keyed by account name, and mirrors each change to the Setting storage layer. LoadStorage
 * rebuilds all three collections from stored logins and their resources. SetFavoriteStorage,
 * RemoveStorage and ChangeStorage look accounts up by name, write to storage first and then adjust
 * the collections. Any exception is caught and written to the console, so a failure can leave
 * storage and the collections partly updated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using syvelin;
using syvelin.Storage.Data;

/**
 * \brief syvelinAccounts class is a helper to store login/password to connect to Mediaserver.
 */
public class syvelinAccounts : syvelinIAccounts
{
	/// <summary>
	/// The default account lives only in this field; it is never added to the map or to either
	/// list.
	/// </summary>
	public syvelinAccounts()
	{
		m_defaultAccount.name = "Live Demo !";
		m_defaultAccount.host = "demo.mediaserver.example";
		m_defaultAccount.user = "demo_user";
		m_defaultAccount.password = "<DEMO_PASSWORD>";
		m_defaultAccount.isFavorite = true;
	}
	
	/**
	 * Get favorite accounts list.
	 * @return Return the favorite accounts list.
	 */
	public IList<syvelinIAccount> favoriteAccounts
	{
		get
		{
			// Returns the internal list itself, not a copy, so callers see later changes and can
			// modify it directly.
			return m_favoriteAccounts;
		}
	}
	
	/**
	* Get accounts list.
	* @return Return the accounts list.
	*/
	public IList<syvelinIAccount> accounts
	{
		get
		{
			return m_accounts;
		}
	}
	
	/**
	* Get default account.
	* @return Return the account.
	*/
	public syvelinIAccount defaultAccount
	{
		get
		{
			return m_defaultAccount;
		}
	}
	
	/**
	* Set fovorite an account.
	* @param accountName Account's name.
	* @param isFavorite The favorite state.
	*/
	public void SetFavoriteStorage(string accountName, bool isFavorite = true)
	{
		try
		{
			// Unknown names do nothing; a null name makes ContainsKey throw, which the catch below
			// logs.
			if(m_mapAccounts.ContainsKey(accountName))
			{
				Setting.SetFavoriteLogin(accountName, isFavorite);
				// Removing from both lists before the re-add leaves the account in one list
				// whatever its previous state; the re-add appends at the end, so the sorted order
				// from LoadStorage is not kept.
				m_favoriteAccounts.Remove(m_mapAccounts[accountName]);
				m_accounts.Remove(m_mapAccounts[accountName]);
				m_mapAccounts[accountName].isFavorite = isFavorite;
				(isFavorite ? m_favoriteAccounts : m_accounts).Add(m_mapAccounts[accountName]);
			}
		}
		catch(Exception e)
		{
			syvelin.Console.WriteLine(e);
		}
	}
	
	/**
	* Remove an account.
	* @param accountName Account's name.
	*/
	public void RemoveStorage(string accountName)
	{
		try
		{
			if(m_mapAccounts.ContainsKey(accountName))
			{
				// Storage is deleted before the in-memory entries, so if a delete throws, the
				// account stays in the map and lists.
				Setting.DeleteLogin(accountName);
				Setting.DeleteLoginResources(accountName);
				Setting.DeleteLoginResolve(accountName);
				m_favoriteAccounts.Remove(m_mapAccounts[accountName]);
				m_accounts.Remove(m_mapAccounts[accountName]);
				m_mapAccounts.Remove(accountName);
			}
		}
		catch(Exception e)
		{
			syvelin.Console.WriteLine(e);
		}
	}
	
	/**
	* Change account.
	* @param oldAccount Account's output.
	* @param newAccount Account's input.
	*/
	public void ChangeStorage(syvelinIAccount oldAccount, syvelinIAccount newAccount)
	{
		try
		{
			// The new account is saved whether or not the old name was known, so this also serves
			// to add an account; with equal names it replaces the entry in place.
			if(m_mapAccounts.ContainsKey(oldAccount.name))
			{
				Setting.DeleteLogin(oldAccount.name);
				Setting.DeleteLoginResources(oldAccount.name);
				Setting.DeleteLoginResolve(oldAccount.name);
				m_favoriteAccounts.Remove(m_mapAccounts[oldAccount.name]);
				m_accounts.Remove(m_mapAccounts[oldAccount.name]);
				m_mapAccounts.Remove(oldAccount.name);
			}
			
			Setting.Login login = new Setting.Login();
			login.FAVORITE = newAccount.isFavorite ? 1 : 0;
			login.NAME = newAccount.name;
			login.HOST = newAccount.host;
			login.USER = newAccount.user;
			login.PASSWORD = newAccount.password;
			Setting.SaveLogin(login, false);
			
			Setting.LoginResources resources = new Setting.LoginResources();
			resources.NAME = newAccount.name;
			resources.COLOR = newAccount.color;
			resources.COLORNAME = newAccount.colorName;
			resources.TEXTURE = null;
			if(newAccount.image != null)
			{
				resources.TEXTURE = newAccount.image;
			}
			
			Setting.SaveLoginResources(resources);
			// The indexer overwrites any existing entry with that name instead of throwing.
			m_mapAccounts[newAccount.name] = newAccount;
			(newAccount.isFavorite ? m_favoriteAccounts : m_accounts).Add(newAccount);
		}
		catch(Exception e)
		{
			syvelin.Console.WriteLine(e);
		}
	}
	
	/**
	* Load accounts from storage.
	*/
	public void LoadStorage()
	{
		try
		{
			// Clearing first means a failure later in the load leaves the collections partly
			// filled.
			m_mapAccounts.Clear();
			m_favoriteAccounts.Clear();
			m_accounts.Clear();
			
			List<Setting.Login> logins = Setting.LoadAllLogins();
			
			List<Setting.LoginResources> resources = Setting.LoadAllLoginsResources();
			
			Dictionary<string, Setting.Login> mapFavoritesLogin = new Dictionary<string, Setting.Login>();
			Dictionary<string, Setting.Login> mapLogin = new Dictionary<string, Setting.Login>();
			Dictionary<string, Setting.LoginResources> mapResources = new Dictionary<string, Setting.LoginResources>();

			List<string> favoritesListSortedNames = new List<string>();
			List<string> listSortedNames = new List<string>();
			
			for(int index = 0; index < logins.Count; index++)
			{
				Setting.Login login = logins[index];
				if(login.FAVORITE > 0)
				{
					// Dictionary.Add throws on a duplicate name, which aborts the rest of the load
					// through the catch.
					mapFavoritesLogin.Add(login.NAME, login);
					favoritesListSortedNames.Add(login.NAME);
				}
				else
				{
					mapLogin.Add(login.NAME, login);
					listSortedNames.Add(login.NAME);
				}
			}
			
			for(int index = 0; index < resources.Count; index++)
			{
				Setting.LoginResources resource = resources[index];
				// Resources whose name matches no login are kept here but never used.
				mapResources.Add(resource.NAME, resource);
			}
			
			// Uses the default culture-aware string comparison, so names "b", "A", "c" end up as
			// "A", "b", "c".
			favoritesListSortedNames.Sort();
			listSortedNames.Sort();
			
			for(int index = 0; index < favoritesListSortedNames.Count; index++)
			{
				Setting.Login login = mapFavoritesLogin[favoritesListSortedNames[index]];
				syvelinAccount account = new syvelinAccount();
				account.name = login.NAME;
				account.host = login.HOST;
				account.user = login.USER;
				account.password = login.PASSWORD;
				// Always true in this loop, since only logins with FAVORITE > 0 were put in this
				// map.
				account.isFavorite = login.FAVORITE > 0;
				// Accounts with no stored resources keep the default color, color name and image
				// of a new syvelinAccount.
				if(mapResources.ContainsKey(account.name))
				{
					Setting.LoginResources resource = mapResources[account.name];
					account.color = resource.COLOR;
					account.colorName = resource.COLORNAME;
					account.image = resource.TEXTURE;
				}
				m_favoriteAccounts.Add(account);
				m_mapAccounts.Add(account.name, account);
			}
			
			for(int index = 0; index < listSortedNames.Count; index++)
			{
				Setting.Login login = mapLogin[listSortedNames[index]];
				syvelinAccount account = new syvelinAccount();
				account.name = login.NAME;
				account.host = login.HOST;
				account.user = login.USER;
				account.password = login.PASSWORD;
				// Always false in this loop, since only logins with FAVORITE <= 0 were put in this
				// map.
				account.isFavorite = login.FAVORITE > 0;
				if(mapResources.ContainsKey(account.name))
				{
					Setting.LoginResources resource = mapResources[account.name];
					account.color = resource.COLOR;
					account.colorName = resource.COLORNAME;
					account.image = resource.TEXTURE;
				}
				m_accounts.Add(account);
				m_mapAccounts.Add(account.name, account);
			}
		}
		catch(Exception e)
		{
			syvelin.Console.WriteLine(e);
		}
	}
	
	syvelinAccount m_defaultAccount = new syvelinAccount();
	/// <summary>
	/// Shares the same account objects as the two lists, so changing an account through the map
	/// also changes what the lists show.
	/// </summary>
	Dictionary<string, syvelinIAccount> m_mapAccounts = new Dictionary<string, syvelinIAccount>();
	List<syvelinIAccount> m_favoriteAccounts = new List<syvelinIAccount>();
	List<syvelinIAccount> m_accounts = new List<syvelinIAccount>();
}
