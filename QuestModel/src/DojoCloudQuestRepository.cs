/*
 * Keeps one user's quests in step with the portal through a shared cloud API object. Loading
 * replaces the in-memory entities with the server list. Insert, update and delete each call the
 * API, throw on any non-OK status, and raise onChange only after success.
 */
using QuestModel;
using System;

/// <summary>
/// QuestRepository based on Dojo Portal API accessible via DojoCloudAPI.
/// </summary>
public class DojoCloudQuestRepository : QuestRepository
{
	protected DojoUser dojoUser;

	protected DojoCloudAPI cloudAPI;

	public DojoCloudQuestRepository(DojoUser dojoUser, DojoCloudAPI cloudAPI) : base()
	{
		this.dojoUser = dojoUser;
		this.cloudAPI = cloudAPI;
	}

	public void Refresh()
	{
		LoadEntities();
	}

	/// <summary>
	/// Uses the sync date stored on the user, which it returns in local time, rather than any date
	/// kept by this repository.
	/// </summary>
	public override DateTime GetLastModificationDate()
	{
		return dojoUser.GetLastQuestSyncDate();
	}

	protected override void LoadEntities()
	{
		DojoCloudAPIQuestListResponse response = cloudAPI.GetQuestListRequest(dojoUser);

		// The throw comes before Clear, so a failed request leaves the previous entities in place;
		// on success a later duplicate quest id overwrites an earlier one.
		if (response.GetStatus() != DojoCloudAPIQuestListResponse.Status.OK)
			throw new Exception("DojoCloudAPI error occured");

		entities.Clear();
		foreach (QuestDTO questDTO in response.GetQuestEntities())
			entities[questDTO.GetQuestId()] = questDTO;
	}

	protected override void FlushInsert(QuestDTO questDTO)
	{
		DojoCloudAPIPostQuestResponse response = cloudAPI.PostQuestRequest(dojoUser, questDTO);

		if (response.GetStatus() != DojoCloudAPIPostQuestResponse.Status.OK)
			throw new Exception("DojoCloudAPI error occured");

		onChange.Invoke();
	}

	/// <summary>
	/// An update is a remove followed by a fresh post of the same DTO, and the post is skipped if
	/// the remove fails.
	/// </summary>
	protected override void FlushUpdate(QuestDTO questDTO)
	{
		DojoCloudAPIRemoveQuestResponse removeResponse = cloudAPI.RemoveQuestRequest(dojoUser, questDTO);

		if (removeResponse.GetStatus() != DojoCloudAPIRemoveQuestResponse.Status.OK)
			throw new Exception("DojoCloudAPI error occured");

		DojoCloudAPIPostQuestResponse postResponse = cloudAPI.PostQuestRequest(dojoUser, questDTO);

		if (postResponse.GetStatus() != DojoCloudAPIPostQuestResponse.Status.OK)
			throw new Exception("DojoCloudAPI error occured");

		onChange.Invoke();
	}

	protected override void FlushDelete(QuestDTO questDTO)
	{
		DojoCloudAPIRemoveQuestResponse response = cloudAPI.RemoveQuestRequest(dojoUser, questDTO);

		if (response.GetStatus() != DojoCloudAPIRemoveQuestResponse.Status.OK)
			throw new Exception("DojoCloudAPI error occured");

		onChange.Invoke();
	}
}
