/*
 * Binds a quest-model character to its scene object in both directions. Model rotation changes set
 * the Character direction and the Animator's "direction" integer. Each map change rechecks whether
 * a side character shares a cell with the main character and, if so, sets the Animator's "sunk"
 * flag. After each order the Commander executes, SyncQuestModel writes the scene position and
 * direction back into the model. Binding also renames the object by slot.
 */
using UnityEngine;

public class QuestMapCharacterTile : AbstractQuestMapObjectTile
{
    protected QuestModel.QuestMapCharacter questMapCharacter;

    protected override void OnQuestMapObjectBound()
    {
        base.OnQuestMapObjectBound();

        questMapCharacter = (QuestModel.QuestMapCharacter) questMapObject;
        questMapCharacter.onRotationChanged.AddListener(Refresh);
        // This map listener is removed in OnDestroy.
        questMap.onChange.AddListener(RefreshSinkOrRise);
        Refresh();
        RefreshSinkOrRise();

        // Without an object tagged "Commander", scene-to-model syncing after orders is not wired
        // here.
        if ((GameObject.FindGameObjectWithTag("Commander") != null))
        {
            GameObject.FindGameObjectWithTag("Commander").GetComponent<Commander>().onOrderExecution.AddListener(SyncQuestModel);
        }    

        // Slots A, B and C become Beaver1, Beaver2 and Beaver3, and any other slot keeps its
        // existing name.
        if (questMapCharacter.GetSlot().Equals(QuestModel.QuestMapCharacter.Slot.A))
        {
            gameObject.name = "Beaver1";
        }

        if (questMapCharacter.GetSlot().Equals(QuestModel.QuestMapCharacter.Slot.B))
        {
            gameObject.name = "Beaver2";
        }

        if (questMapCharacter.GetSlot().Equals(QuestModel.QuestMapCharacter.Slot.C))
        {
            gameObject.name = "Beaver3";
        }
       
    }

    private void OnDestroy()
    {
        if (questMap != null)
        {
            questMap.onChange.RemoveListener(RefreshSinkOrRise);
        }
    }

    private void Start()
    {
      RefreshSinkOrRise();
    }

    protected void Refresh()
    {
        gameObject.GetComponent<Character>().direction = questMapCharacter.GetDirection();
        // The Animator receives the direction enum's integer value.
        gameObject.GetComponent<Animator>().SetInteger("direction", (int)questMapCharacter.GetDirection());

        if (gameObject.GetComponent<Scottie>() != null)
        {
            gameObject.GetComponent<Scottie>().UpdateSprite();
        }

        if (gameObject.GetComponent<Beaver>() != null)
        {
            gameObject.GetComponent<Beaver>().UpdateSprite();
        }
    }

    protected void RefreshSinkOrRise()
    {
        if (questMapCharacter.IsSideCharacter())
        {
            // This takes the first main-slot character on the map, so one such character must
            // exist.
            QuestModel.QuestMapObject mainCharacter = questMap.FindObjectsOfClass(typeof(QuestModel.QuestMapCharacter), QuestModel.QuestMapCharacter.Slot.Main)[0];

            // A side character is sunk exactly when the main character is on the same cell.
            bool isMainCharacterLocatedUnder = mainCharacter.GetPosition() == questMapCharacter.GetPosition();
            this.gameObject.GetComponent<Animator>().GetComponent<Animator>().SetBool("sunk", isMainCharacterLocatedUnder);
        }
    }

    public void SyncQuestModel()
    {
        // The local position is rounded to the grid, for example (2.4, 3.6) becomes (2, 4).
        var newGameObjectPosition = new Vector2Int(
            Mathf.RoundToInt(gameObject.transform.localPosition.x),
            Mathf.RoundToInt(gameObject.transform.localPosition.y)
        );

        if (newGameObjectPosition != questMapCharacter.GetPosition())
        {
            // The model is moved only when the rounded cell differs, and ForceMoveTo is used to
            // set the position directly.
            questMapCharacter.ForceMoveTo(newGameObjectPosition);
        }

        if (gameObject.GetComponent<Character>().direction != questMapCharacter.GetDirection())
        {
            questMapCharacter.SetDirection(gameObject.GetComponent<Character>().direction);
        }
    }
}
