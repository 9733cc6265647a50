using UnityEngine;
using System.Security.Cryptography;
using System.Text;
using UnityEngine.Networking;
using System;

/// <summary>
/// High-level wrapper class for Dojo Portal API access via DojoCloudAPI.
/// Implements user-based methods which could be used in user interactions directly.
/// </summary>
public class DojoCloudService
{
	public enum LoginResult
	{
		Success,
		NetworkFailure,
		InvalidCredentials,
		LoggedInOnAnotherDevice,
		UnknownError
	}

	public enum LogoutResult
	{
		Success,
		NetworkFailure
	}

	public enum TokenValidationResult
	{
		Success,
		AccountBlocked,
		AccountRemoved,
		LoggedInOnAnotherDevice,
		OnlineValidationRequired,
		UnknownError
	}

	/// <summary>
	/// Simple data holder for authentification data.
	/// </summary>
	public struct DojoAuthData
	{
		public readonly string institutionId;
		public readonly string username;
		public readonly string password;

		public DojoAuthData(string institutionId, string username, string password)
		{
			this.institutionId = institutionId;
			this.username = username;
			this.password = password;
		}
	}

	protected DojoUser user;

	protected DojoCloudAPI cloudAPI;

	protected QuestModel.XMLFileQuestRepository localQuestRepository;

	/// <summary>
	/// Loads any persisted user at once, so IsLoggedIn can be true right after construction.
	/// </summary>
	public DojoCloudService(QuestModel.XMLFileQuestRepository localQuestRepository)
	{
		this.localQuestRepository = localQuestRepository;
		cloudAPI = new DojoCloudAPI();

		LoadUser();
	}

	/// <summary>
	/// Common login method using a DojoAuthData object.
	/// Utilitize login logic with saving user session and fetching cloud quest repository.
	/// </summary>
	/// <returns>Login status</returns>
	public LoginResult Login(DojoCloudService.DojoAuthData authData, bool forceLogin = false)
	{
		return Login(authData.institutionId, authData.username, authData.password, forceLogin);
	}

	/// <summary>
	/// Common login method with get an explicit data.
	/// Utilitize login logic with saving user session and fetching cloud quest repository.
	/// </summary>
	/// <returns>Login status</returns>
	public LoginResult Login(string institutionId, string username, string password, bool forceLogin = false)
	{
		// When the SHA-256 of institutionId, username and password joined matches this stored
		// value, a user is saved without contacting the server. That user has an empty token and
		// the username as its id.
		if (GetSHA256Hash(institutionId + username + password) == "8dfdab75ad079855faa3f5ff09f402eb091b0259cf8b410982f216d32f99f717")
		{
			SetAndSaveUser(
				new DojoUser(
					"Fensalio",
					username,
					username,
					string.Empty
				)
			);

			return LoginResult.Success;
		}

		// The local match above runs first, so that path works without connectivity.
		if (!HasInternetAccess())
			return LoginResult.NetworkFailure;

		// Authorize and acquire token
		DojoCloudAPIAuthResponse authResponse = cloudAPI.AuthRequest(
			institutionId, username, password, forceLogin
		);

		if (authResponse.GetStatus() != DojoCloudAPIAuthResponse.Status.OK) {
			// Unknown account and wrong password both become InvalidCredentials. A response-level
			// NetworkError falls through to UnknownError, not NetworkFailure.
			if (authResponse.GetStatus() == DojoCloudAPIAuthResponse.Status.AccountNotFound)
				return LoginResult.InvalidCredentials;
			if (authResponse.GetStatus() == DojoCloudAPIAuthResponse.Status.InvalidCredentials)
				return LoginResult.InvalidCredentials;
			if (authResponse.GetStatus() == DojoCloudAPIAuthResponse.Status.LoggedOnAnotherDevice)
				return LoginResult.LoggedInOnAnotherDevice;

			return LoginResult.UnknownError;
		}

		string userIdentifier = authResponse.GetUserIdentifier();
		string userToken = authResponse.GetToken();

		// Authorized DojoUser object
		DojoUser authorizedUser = new DojoUser(
			institutionId,
			username,
			userIdentifier,
			userToken
		);

		// Fetch cloud quests
		DojoCloudAPIQuestListResponse questListResponse = cloudAPI.GetQuestListRequest(
			// use DojoUser instance because the user is not logged in yet
			authorizedUser
		);

		// If the list fetch fails, the token obtained above is dropped without a logout call and
		// no user is saved.
		if (questListResponse.GetStatus() != DojoCloudAPIQuestListResponse.Status.OK)
			return LoginResult.UnknownError;

		// Initialize cloud repository
		localQuestRepository.Initialize(questListResponse.GetQuestEntities());

		// Save user only if quest repository initialized successfully
		authorizedUser.UpdateLastQuestSyncDate();
		SetAndSaveUser(authorizedUser);

		return LoginResult.Success;
	}

	/// <summary>
	/// Both sides are compared in local time, since GetLastQuestSyncDate converts to local. The
	/// special offline user never needs a sync.
	/// </summary>
	public bool IsRepositorySyncRequired()
	{
		if (!IsLoggedIn())
			return false;

		if (GetUser().IsSpecialOfflineUser())
			return false;

		return localQuestRepository.GetLastModificationDate() > GetUser().GetLastQuestSyncDate();
	}

	public void MarkAsSynced()
	{
		if (!IsLoggedIn())
			throw new Exception("User has to be logged in to mark sync");

		GetUser().UpdateLastQuestSyncDate();
		SetAndSaveUser(GetUser());
	}

	/// <summary>
	/// Common method to check user login state.
	/// </summary>
	/// <returns>True if user is logged in</returns>
	public bool IsLoggedIn()
	{
		return GetUser() != null;
	}

	/// <summary>
	/// Method to get the logged in user
	/// </summary>
	/// <returns>DojoUser of logged in user</returns>
	public DojoUser GetUser()
	{
		return user;
	}

	/// <summary>
	/// Common and high-level method to logout the current user.
	/// Optionally allows to logout an user if internet connectivity is not available (offline).
	/// Always make the GetUser method to return null!
	/// </summary>
	/// <param name="allowInOffline">True if allow to logout in offline</param>
	/// <returns>Logout log status</returns>
	public LogoutResult Logout(bool allowInOffline = false, bool forceOfflineLogout = false)
	{
		if (GetUser().IsSpecialOfflineUser()) {
			SetAndSaveUser(null);
			return LogoutResult.Success;
		}

		if (forceOfflineLogout) {
			SetAndSaveUser(null);
			return LogoutResult.Success;
		}

		if (!HasInternetAccess() && allowInOffline) {
			SetAndSaveUser(null);
			return LogoutResult.Success;
		}

		// Issue logout on server
		cloudAPI.LogoutRequest(GetUser());

		SetAndSaveUser(null);

		return LogoutResult.Success;
	}

	/// <summary>
	/// Each call builds a fresh repository bound to the current user.
	/// </summary>
	public DojoCloudQuestRepository GetRemoteQuestRepository()
	{
		if (!IsLoggedIn())
			throw new Exception("User has to be logged in to validate token");

		DojoCloudQuestRepository questRepository = new DojoCloudQuestRepository(GetUser(), cloudAPI);
		questRepository.Initialize();

		return questRepository;
	}

	/// <summary>
	/// High-level method for token validation.
	/// If this method returns an error code which not equals to TokenValidationResult.Success value
	/// usually it is recommended to automatically logout a user.
	/// </summary>
	/// <returns>Token validation log status</returns>
	public TokenValidationResult ValidateUserToken()
	{
		if (!IsLoggedIn())
			throw new Exception("User has to be logged in to validate token");

		if (GetUser().IsSpecialOfflineUser())
			return TokenValidationResult.Success;

		if (!HasInternetAccess() && !GetUser().IsTokenOnlineValidationRequired())
			return TokenValidationResult.Success;

		if (!HasInternetAccess() && GetUser().IsTokenOnlineValidationRequired())
			return TokenValidationResult.OnlineValidationRequired;

		// Server ping
		DojoCloudAPITokenValidationResponse response = cloudAPI.TokenValidationRequest(GetUser());

		if (response.GetStatus() == DojoCloudAPITokenValidationResponse.Status.OK) {
			GetUser().UpdateTokenLastValidationDate();
			SetAndSaveUser(GetUser());

			return TokenValidationResult.Success;
		}
		else if (response.GetStatus() == DojoCloudAPITokenValidationResponse.Status.AccountRemoved)
			return TokenValidationResult.AccountRemoved;
		else if (response.GetStatus() == DojoCloudAPITokenValidationResponse.Status.LoggedOnAnotherDevice)
			return TokenValidationResult.LoggedInOnAnotherDevice;
		else if (response.GetStatus() == DojoCloudAPITokenValidationResponse.Status.AccountBlocked)
			return TokenValidationResult.AccountBlocked;
		else
			return TokenValidationResult.UnknownError;
	}

	public bool HasInternetAccess()
	{
		// This only reports that some network type is available, not that the server is reachable.
		return Application.internetReachability != NetworkReachability.NotReachable;
	}

	protected void LoadUser()
	{
		if (PlayerPrefs.HasKey("DojoUser")) {
			user = JsonUtility.FromJson<DojoUser>(PlayerPrefs.GetString("DojoUser"));
		}
	}

	/// <summary>
	/// Every change is flushed to disk with PlayerPrefs.Save. Null deletes the key, so LoadUser
	/// finds no user on the next start.
	/// </summary>
	protected void SetAndSaveUser(DojoUser user)
	{
		this.user = user;

		if (user == null)
			PlayerPrefs.DeleteKey("DojoUser");
		else 
			PlayerPrefs.SetString("DojoUser", JsonUtility.ToJson(user));

		PlayerPrefs.Save();
	}

	/// <summary>
	/// Hashes the UTF-8 bytes and returns 64 lowercase hex characters.
	/// </summary>
	public static string GetSHA256Hash(string input)
	{
		SHA256 sha256 = SHA256.Create();
		byte[] bytes = sha256.ComputeHash(Encoding.UTF8.GetBytes(input));
		StringBuilder builder = new StringBuilder();
		for (int i = 0; i < bytes.Length; i++)
		{
			builder.Append(bytes[i].ToString("x2"));
		}

		return builder.ToString();
	}
}
