/*
 * Singleton that creates the quest repository from quests.xml and the cloud service built on it,
 * then initializes both repositories. The environment repository is not created here, so it must
 * be assigned before OnAwake runs.
 */
using UnityEngine;
using QuestModel;

public class ServiceContainer : AlvaLor.Singleton<ServiceContainer>
{
    public QuestEnvironmentRepository questEnvironmentRepository;
    public XMLFileQuestRepository questRepository;
    public DojoCloudService dojoCloudService;

    override protected void OnAwake()
    {
        questRepository = new XMLFileQuestRepository("quests.xml");
        dojoCloudService = new DojoCloudService(questRepository);
        base.OnAwake();
        questEnvironmentRepository.Initialize();
        questRepository.Initialize();
    }

    public XMLFileQuestRepository GetQuestRepository()
    {
        return questRepository;
    }

    public QuestEnvironmentRepository GetQuestEnvironmentRepository()
    {
        return questEnvironmentRepository;
    }

    public DojoCloudService GetDojoCloudService()
    {
        return dojoCloudService;
    }
}
