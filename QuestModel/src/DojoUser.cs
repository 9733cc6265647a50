using System;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Simple user object class to hold Dojo Portal API session data.
/// </summary>
[Serializable]
public class DojoUser
{
	[SerializeField]
	protected string institutionId;

	[SerializeField]
	protected string userId;

	[SerializeField]
	protected string username;

	[SerializeField]
	protected string token;

	/// <summary>
	/// Times are stored as UTC ticks in longs because JsonUtility cannot serialize DateTime.
	/// </summary>
	[SerializeField]
	protected long lastQuestSync;

	[SerializeField]
	protected long tokenLastValidation;

	public UnityEvent onChanged = new UnityEvent();

	/// <summary>
	/// Both timestamps start at construction, so a new user counts as just synced and gets the full
	/// offline window.
	/// </summary>
	public DojoUser(string institutionId, string username, string userId, string token)
	{
		this.institutionId = institutionId;
		this.username = username;
		this.userId = userId;
		this.token = token;
		tokenLastValidation = DateTime.UtcNow.Ticks;
		lastQuestSync = DateTime.UtcNow.Ticks;
	}

	public string GetInstitutionId()
	{
		return institutionId;
	}

	public string GetUsername()
	{
		return username;
	}

	public string GetUserId()
	{
		return userId;
	}

	public string GetToken()
	{
		return token;
	}

	public void UpdateTokenLastValidationDate()
	{
		tokenLastValidation = DateTime.UtcNow.Ticks;
	}

	/// <summary>
	/// new DateTime(ticks) has Unspecified kind, which ToLocalTime treats as UTC; this matches how
	/// the ticks were stored.
	/// </summary>
	public DateTime GetLastQuestSyncDate()
	{
		// convert to local time here
		return new DateTime(lastQuestSync).ToLocalTime();
	}

	public void UpdateLastQuestSyncDate()
	{
		// always update to UTC
		lastQuestSync = DateTime.UtcNow.Ticks;
	}

	/// <summary>
	/// Check if the client token online validation is required.
	/// </summary>
	/// <returns>True if should be online validated</returns>
	public bool IsTokenOnlineValidationRequired()
	{
		if (IsSpecialOfflineUser())
			return false;

		return GetTimeFromLastTokenValidation() > GetTokenOfflineMaxLifetime();
	}

	/// <summary>
	/// Recomputed on every call from all four fields, so changing any of them changes the result.
	/// </summary>
	public bool IsSpecialOfflineUser()
	{
		return DojoCloudService.GetSHA256Hash(
			institutionId + username + userId + token
		) == "1997d8da9b6bb72688ea47f8d1b64dfff9b40841559ef83a6e22dea7b0fc7df8";
	}

	/// <summary>
	/// Offline issued clients token maximal allowed offline lifetime.
	/// This time specifies how long the client is able to use
	/// (freely log in and start quests which are stored locally)
	/// the application without reconnecting the server and validating his token.
	/// </summary>
	/// <returns>Max TimeSpan</returns>
	protected TimeSpan GetTokenOfflineMaxLifetime()
	{
		// For example, a token last validated 22 days ago requires online validation.
		return TimeSpan.FromDays(21);
	}

	/// <summary>
	/// Both sides use UtcNow, so time zone changes do not matter. If the clock moves back, the span
	/// is negative and never exceeds the limit.
	/// </summary>
	protected TimeSpan GetTimeFromLastTokenValidation()
	{
		return new TimeSpan(DateTime.UtcNow.Ticks - tokenLastValidation);
	}
}
