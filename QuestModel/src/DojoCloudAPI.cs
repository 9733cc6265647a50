/*
 * Sends blocking HTTP requests to the quest portal and wraps each reply in a typed response
 * object. Each public request method builds form fields or URL parameters and hands them to a Send
 * helper. The helper fills the endpoint template through PrepareEndpointUrl, then waits in
 * ProcessWebRequest until the request is done. Every response class maps the network flag and HTTP
 * status code of the UnityWebResponse to its own Status enum, and some also fill their serialized
 * fields from the JSON body with JsonUtility. A token, when given, travels in the X-CLIENT-TOKEN
 * header.
 */
using UnityEngine;
using UnityEngine.Networking;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System;
using System.Threading;

/// <summary>
/// Simple API communication class for Dojo Portal API.
/// WARNING: Most of the public methods are blocking!
/// </summary>
public class DojoCloudAPI
{
	/// <summary>
	/// Paths are appended to serverUrl and their braced placeholders are filled by
	/// PrepareEndpointUrl; the authorize path has no {userId}, so its null userId never reaches the
	/// URL.
	/// </summary>
	private const string APIEndpointAuthorize = "/api/profiles/{institutionId}/usersubaccounts/authorize/";
	private const string APIEndpointLogout = "/api/profiles/{institutionId}/usersubaccounts/{userId}/logout/";
	private const string APIEndpointTokenValidation = "/api/profiles/{institutionId}/usersubaccounts/{userId}/ping/";
	private const string APIEndpointQuestList = "/api/profiles/{institutionId}/usersubaccounts/{userId}/quests/";
	private const string APIEndpointQuestRemove = "/api/profiles/{institutionId}/usersubaccounts/{userId}/quests/{questId}";
	/// <summary>
	/// Same path as the quest list; only the HTTP method, POST here versus GET there, tells the two
	/// apart.
	/// </summary>
	private const string APIEndpointQuestCreate = "/api/profiles/{institutionId}/usersubaccounts/{userId}/quests/";

	protected string serverUrl = "https://portal.quest-cloud.example";

	public DojoCloudAPI()
	{

	}

	/// <summary>
	/// Sends the credentials as multipart form fields with no token header; force_logging goes as
	/// the text "true" or "false".
	/// </summary>
	public DojoCloudAPIAuthResponse AuthRequest(string institutionId, string username, string password, bool forceLogin = false)
	{
		Dictionary<string, string> postData = new Dictionary<string, string>
		{
			{ "username", username },
			{ "password", password },
			{ "force_logging", forceLogin ? "true": "false" }
		};

		UnityWebResponse webResponse =
			SendPostRequest(APIEndpointAuthorize, institutionId, null, postData);

		return new DojoCloudAPIAuthResponse(webResponse);
	}

	/// <summary>
	/// Posts no form fields, only the token header, to a path built from the user's institution and
	/// user ids.
	/// </summary>
	public DojoCloudAPILogoutResponse LogoutRequest(DojoUser user)
	{
		UnityWebResponse webResponse =
			SendPostRequest(APIEndpointLogout, user.GetInstitutionId(), user.GetUserId(), null, user.GetToken());

		return new DojoCloudAPILogoutResponse(webResponse);
	}

	public DojoCloudAPIQuestListResponse GetQuestListRequest(DojoUser user)
	{
		UnityWebResponse webResponse =
			SendGetRequest(APIEndpointQuestList, user.GetInstitutionId(), user.GetUserId(), user.GetToken());

		return new DojoCloudAPIQuestListResponse(webResponse);
	}

	/// <summary>
	/// The quest id fills the {questId} placeholder through the extra URL parameters of
	/// SendDeleteRequest.
	/// </summary>
	public DojoCloudAPIRemoveQuestResponse RemoveQuestRequest(DojoUser user, QuestModel.QuestDTO questDTO)
	{
		UnityWebResponse webResponse = SendDeleteRequest(
			APIEndpointQuestRemove,
			user.GetInstitutionId(), user.GetUserId(), user.GetToken(),
			new Dictionary<string, string>() { { "questId", questDTO.GetQuestId() } }
		);

		return new DojoCloudAPIRemoveQuestResponse(webResponse);
	}

	public DojoCloudAPIPostQuestResponse PostQuestRequest(DojoUser user, QuestModel.QuestDTO questDTO)
	{
		// The date is sent in UTC round-trip ("o") format, and both flags are derived from the
		// deserialized quest and sent as the strings "true" or "false".
		Dictionary<string, string> postData = new Dictionary<string, string>()
		{
			{ "identifier", questDTO.GetQuestId() },
			{ "name", questDTO.GetQuestName() },
			{ "content", questDTO.GetQuestData() },
			{ "created", questDTO.GetQuestDate().ToUniversalTime().ToString("o") },
			{ "star_requirements", questDTO.DeserializeQuest().GetRequirements().HasAdvancedRequirements() ? "true" : "false" },
			{ "backpack_full", questDTO.DeserializeQuest().GetInventory().HasAnyItem() ? "true" : "false" },
		};

		// The thumbnail is rendered from the quest itself and encoded to JPEG at quality 95 into
		// the file section below.
		Texture2D thumbnailTexture = QuestThumbnailGenerator.GenerateThumbnailTexture(
			questDTO.DeserializeQuest(), 1120, 1120, 200, 0, 80
		);

		List<MultipartFormFileSection> uploadTextures = new List<MultipartFormFileSection>()
		{
			new MultipartFormFileSection(
				"image",
				thumbnailTexture.EncodeToJPG(95),
				"image.jpg",
				"image/jpeg"
			),
		};

		// The JPEG bytes already sit in the file section, so the texture can go before sending;
		// without this every post would leave a Texture2D behind.
		UnityEngine.Object.Destroy(thumbnailTexture);

		UnityWebResponse webResponse =
			SendPostRequest(APIEndpointQuestCreate, user.GetInstitutionId(), user.GetUserId(), postData, user.GetToken(), uploadTextures);

		return new DojoCloudAPIPostQuestResponse(webResponse);
	}

	public DojoCloudAPITokenValidationResponse TokenValidationRequest(DojoUser user)
	{
		UnityWebResponse webResponse =
			SendGetRequest(APIEndpointTokenValidation, user.GetInstitutionId(), user.GetUserId(), user.GetToken());

		return new DojoCloudAPITokenValidationResponse(webResponse);
	}

	/// <summary>
	/// Builds a multipart body with the plain fields first and the file sections after them, each
	/// in dictionary or list order; with both null the form list stays empty.
	/// </summary>
	protected UnityWebResponse SendPostRequest(
		string endpoint, string institutionId, string userId,
		Dictionary<string, string> postData = null, string token = null,
		List<MultipartFormFileSection> uploads = null
	)
	{
		List<IMultipartFormSection> formData = new List<IMultipartFormSection>();

		if (postData != null)
			foreach (KeyValuePair<string, string> postDataRow in postData)
				formData.Add(new MultipartFormDataSection(postDataRow.Key, postDataRow.Value));

		if (uploads != null)
			foreach (MultipartFormFileSection uploadRow in uploads)
				formData.Add(uploadRow);

		string url = PrepareEndpointUrl(endpoint, institutionId, userId);

		UnityWebRequest webRequest = UnityWebRequest.Post(url, formData);

		return ProcessWebRequest(webRequest, token);
	}

	/// <summary>
	/// A GET carries no body, only the optional token header.
	/// </summary>
	protected UnityWebResponse SendGetRequest(string endpoint, string institutionId, string userId, string token = null)
	{
		string url = PrepareEndpointUrl(endpoint, institutionId, userId);

		UnityWebRequest webRequest = UnityWebRequest.Get(url);

		return ProcessWebRequest(webRequest, token);
	}

	/// <summary>
	/// The urlParams fill extra placeholders such as {questId} before the DELETE is created.
	/// </summary>
	protected UnityWebResponse SendDeleteRequest(
		string endpoint, string institutionId, string userId,
		string token = null, Dictionary<string, string> urlParams = null
	)
	{
		string url = PrepareEndpointUrl(endpoint, institutionId, userId, urlParams);

		UnityWebRequest webRequest = UnityWebRequest.Delete(url);

		return ProcessWebRequest(webRequest, token);
	}

	/// <summary>
	/// Uses plain string replacement: institutionId, then userId, then each extra key wrapped in
	/// braces. Example: the quest-remove path with institution "7", user "42" and questId "q1"
	/// becomes serverUrl followed by /api/profiles/7/usersubaccounts/42/quests/q1. A placeholder
	/// with no matching key stays in the URL as written, and a null id removes its placeholder,
	/// since string.Replace treats a null replacement as empty.
	/// </summary>
	protected string PrepareEndpointUrl(
		string endpoint, string institutionId, string userId,
		Dictionary<string, string> additionalParams = null
	)
	{
		string url = serverUrl + endpoint;
		url = url.Replace("{institutionId}", institutionId);
		url = url.Replace("{userId}", userId);

		if (additionalParams != null)
			foreach (KeyValuePair<string, string> postDataRow in additionalParams)
				url = url.Replace("{" + postDataRow.Key + "}", postDataRow.Value);

		return url;
	}

	/// <summary>
	/// Sets a 60-second timeout and adds the token header only when a token is given. It then
	/// starts the request and polls isDone every 100 ms, so the calling thread stays blocked until
	/// a reply, an error or the timeout. The finished request is wrapped whole, so the response
	/// classes read its code, text and error flag.
	/// </summary>
	protected UnityWebResponse ProcessWebRequest(UnityWebRequest webRequest, string token)
	{
		// Setup
		webRequest.timeout = 60;
		if (token != null)
			webRequest.SetRequestHeader("X-CLIENT-TOKEN", token);

		// Process
		webRequest.SendWebRequest();

		// Blocking the thread :/
		while (!webRequest.isDone)
			Thread.Sleep(100);

		return new UnityWebResponse(webRequest);
	}
}

/// <summary>
/// Dojo Portal API response class for authorization.
/// </summary>
[Serializable]
public class DojoCloudAPIAuthResponse: AbstractDojoCloudAPIResponse
{
	public enum Status
	{
		OK,
		AccountNotFound,
		InvalidCredentials,
		LoggedOnAnotherDevice,
		UnknownError,
		NetworkError
	}

	[SerializeField]
	protected string token;
	[SerializeField]
	protected string identifier;

	public DojoCloudAPIAuthResponse(UnityWebResponse webResponse) : base(webResponse)
	{
		// The body is parsed only on HTTP 200, so token and identifier stay null for every other
		// status.
		if (GetStatus() == Status.OK) {
			// Overwrites JSON to object
			JsonUtility.FromJsonOverwrite(GetResponse().GetResponseText(), this);
		}
	}

	/// <summary>
	/// A network error wins over any status code. After that, 200 gives OK, 403 InvalidCredentials,
	/// 404 AccountNotFound, 409 LoggedOnAnotherDevice, and anything else UnknownError.
	/// </summary>
	public Status GetStatus()
	{
		if (GetResponse().IsNetworkError())
			return Status.NetworkError;

		if (GetResponse().GetResponseCode() == 200)
			return Status.OK;
		else if (GetResponse().GetResponseCode() == 403)
			return Status.InvalidCredentials;
		else if (GetResponse().GetResponseCode() == 404)
			return Status.AccountNotFound;
		else if (GetResponse().GetResponseCode() == 409)
			return Status.LoggedOnAnotherDevice;
		else
			return Status.UnknownError;
	}

	public string GetToken()
	{
		return token;
	}

	public string GetUserIdentifier()
	{
		return identifier;
	}
}

/// <summary>
/// Dojo Portal API response class for logout.
/// </summary>
[Serializable]
public class DojoCloudAPILogoutResponse : AbstractDojoCloudAPIResponse
{
	public enum Status
	{
		OK,
		UnknownError,
		NetworkError
	}

	public DojoCloudAPILogoutResponse(UnityWebResponse webResponse) : base(webResponse)
	{
	}

	public Status GetStatus()
	{
		if (GetResponse().IsNetworkError())
			return Status.NetworkError;

		if (GetResponse().GetResponseCode() == 200)
			return Status.OK;
		else
			return Status.UnknownError;
	}
}

/// <summary>
/// Dojo Portal API response class for quest post.
/// </summary>
[Serializable]
public class DojoCloudAPIPostQuestResponse : AbstractDojoCloudAPIResponse
{
	public enum Status
	{
		OK,
		UnknownError,
		NetworkError
	}

	public DojoCloudAPIPostQuestResponse(UnityWebResponse webResponse) : base(webResponse)
	{
	}

	public Status GetStatus()
	{
		if (GetResponse().IsNetworkError())
			return Status.NetworkError;

		// Creation counts as OK only on HTTP 201; a plain 200 falls through to UnknownError.
		if (GetResponse().GetResponseCode() == 201)
			return Status.OK;
		else
			return Status.UnknownError;
	}
}

/// <summary>
/// Dojo Portal API response class for quest list.
/// </summary>
[Serializable]
public class DojoCloudAPIQuestListResponse : AbstractDojoCloudAPIResponse
{
	public enum Status
	{
		OK,
		UnknownError,
		NetworkError
	}

	[SerializeField]
	protected List<QuestModel.QuestDTO> questEntities = new List<QuestModel.QuestDTO>();

	protected Status status;

	public DojoCloudAPIQuestListResponse(UnityWebResponse webResponse) : base(webResponse)
	{
		// Mapping server model fields to DTO specified field names (C#)
		if (GetStatus() == Status.OK) {
			// The raw reply is reshaped to fit the DTO fields: the server keys name, content and
			// created become questName, questData and questDate.
			string responseText = webResponse.GetResponseText();

			// Handling responce meta-data
			responseText = responseText.Replace("\"name\"", "\"questName\"");
			// These are plain text replacements over the whole body, so a matching quoted word is
			// renamed wherever it appears, not only as a key.
			responseText = responseText.Replace("\"content\"", "\"questData\"");
			responseText = responseText.Replace("\"created\"", "\"questDate\"");

			// Handling timestamps
			responseText = Regex.Replace(
				responseText,
				@"""\d{4}-\d{2}-\d{2}T\d{2}:\d{2}:\d{2}.?\d{0,6}Z""",
				match => DateTime.Parse(match.Value.Substring(1, match.Value.Length - 2)).Ticks.ToString()
			);

			// Adding the wrapping field
			responseText = "{ \"questEntities\": " + responseText + "}";

			// By now the regex has turned each quoted ISO-8601 UTC timestamp into a bare tick
			// count from DateTime.Parse. The top-level array is wrapped as the questEntities field
			// because JsonUtility cannot read a top-level array, so a reply of [] yields an empty
			// list.
			JsonUtility.FromJsonOverwrite(responseText, this);
		}
	}

	public Status GetStatus()
	{
		if (GetResponse().IsNetworkError())
			return Status.NetworkError;

		if (GetResponse().GetResponseCode() == 200)
			return Status.OK;
		else
			return Status.UnknownError;
	}

	/// <summary>
	/// For any status other than OK this is the initial empty list, not null.
	/// </summary>
	public List<QuestModel.QuestDTO> GetQuestEntities()
	{
		return questEntities;
	}
}

/// <summary>
/// Dojo Portal API response class for quest delete.
/// </summary>
[Serializable]
public class DojoCloudAPIRemoveQuestResponse : AbstractDojoCloudAPIResponse
{
	public enum Status
	{
		OK,
		UnknownError,
		NetworkError
	}

	public DojoCloudAPIRemoveQuestResponse(UnityWebResponse webResponse) : base(webResponse)
	{
	}

	public Status GetStatus()
	{
		if (GetResponse().IsNetworkError())
			return Status.NetworkError;

		// Removal counts as OK only on HTTP 204, the no-content reply.
		if (GetResponse().GetResponseCode() == 204)
			return Status.OK;
		else
			return Status.UnknownError;
	}
}

/// <summary>
/// Dojo Portal API response class for token validation.
/// </summary>
[Serializable]
public class DojoCloudAPITokenValidationResponse : AbstractDojoCloudAPIResponse
{
	public enum Status
	{
		OK,
		AccountBlocked,
		AccountRemoved,
		LoggedOnAnotherDevice,
		UnknownError,
		NetworkError
	}

	[SerializeField]
	protected string code;

	[SerializeField]
	protected string detail;

	protected Status status;

	public DojoCloudAPITokenValidationResponse(UnityWebResponse webResponse) : base(webResponse)
	{
		// Unlike the auth response, the body is parsed whatever the status, so code can decide the
		// outcome for error replies.
		JsonUtility.FromJsonOverwrite(GetResponse().GetResponseText(), this);
	}

	public Status GetStatus()
	{
		if (GetResponse().IsNetworkError())
			return Status.NetworkError;

		if (GetResponse().GetResponseCode() == 200)
			return Status.OK;
		else if (GetResponse().GetResponseCode() == 401)
			return Status.LoggedOnAnotherDevice;
		else if (GetResponse().GetResponseCode() == 403)
			return Status.AccountBlocked;
		else if (GetResponse().GetResponseCode() == 404)
			return Status.AccountRemoved;

		// Reached only without a network error and for codes other than 200, 401, 403 and 404; the
		// JSON code then decides, so HTTP 400 with code INVALID_TOKEN yields
		// LoggedOnAnotherDevice.
		if (code == "USERSUBACCOUNT_NOT_FOUND")
			return Status.AccountRemoved;
		if (code == "INVALID_TOKEN")
			return Status.LoggedOnAnotherDevice;
		if (code == "USERSUBACCOUNT_BLOCKED")
			return Status.AccountBlocked;

		return Status.UnknownError;
	}
}
