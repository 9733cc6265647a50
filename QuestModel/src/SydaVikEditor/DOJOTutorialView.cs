/*
 * Builds the editor's tutorial text from localized entries and shows it in a TextMeshPro label.
 * Each UIQestEditorTutorialItem formats its icons, title and description into sized rich text, and
 * DOJOTutorialView joins the items into one string. Once the parent editor view reports it is
 * initialized, the view adds an introduction item and one item per numbered section that has a
 * localized title. It then writes the joined text to the label and takes its sprites from the
 * current quest environment.
 */
using System.Linq;
using SydaVikEditor;
using MarkLight;
using MarkLight.Views.UI;

using TMPro;
using I2.Loc;

namespace SydaVikEditor
{
    [System.Serializable]
    public class UIQestEditorTutorialItem
    {
        [UnityEngine.SerializeField]
        public string Icons;

        [UnityEngine.SerializeField]
        public string Title;

        [UnityEngine.SerializeField]
        public string Description;
        
        /// <summary>
        /// Rebuilt on every read. Icons and title each become a size-42 line, the description
        /// becomes a size-36 block after a blank line, and empty parts are skipped. For example,
        /// Title A with Description B gives A at size 42 and a newline, then a blank line and B at
        /// size 36.
        /// </summary>
        [UnityEngine.SerializeField]
        public string FullDescription
        {
            get{
                    _FullDescription = string.Empty;
                    _FullDescription += string.IsNullOrEmpty(this.Icons) ? string.Empty : "<size=42>"+this.Icons+"</size>\n";           
                    _FullDescription += string.IsNullOrEmpty(this.Title) ? string.Empty : "<size=42>"+this.Title+"</size>\n";           
                    _FullDescription += string.IsNullOrEmpty(this.Description) ? string.Empty : "\n<size=36>"+this.Description+"</size>\n";           
                       
                    return _FullDescription;
                }
        }

        public bool HasTitle
            {
                get{
                    return !string.IsNullOrEmpty(this.Title);
                }
            }

            public bool HasIcons
            {
                get{
                    return !string.IsNullOrEmpty(this.Icons);
                }
            }

        private string _FullDescription = string.Empty;

    }
}

public class DOJOTutorialView : ViewSingleton<DOJOTutorialView>
{

    protected DOJOEdytorView DOJOEdytorView;

    public List UIQestEditorTutorialItemsList;

    public _bool TutorialIsVisible = new _bool(){Value = false };
    
    public TextMeshProLabel TutorialDescriptionTextMeshPro;

    private string _TutorialDescription = string.Empty;
    /// <summary>
    /// Joins the FullDescription of every item in order, skipping empty ones and ending each with a
    /// newline. It is rebuilt on every read.
    /// </summary>
    public string TutorialDescription 
    {
        get
        {
            _TutorialDescription = string.Empty;

            this.UIQestEditorTutorialItems.Select(x=>x.FullDescription).ToList().ForEach(x=>
                {
                    if(!string.IsNullOrEmpty(x))
                        _TutorialDescription += x + "\n";
                });

           return _TutorialDescription;
        }
    }

    public UnityEngine.Sprite TutorialSprite;
    public TMP_SpriteAsset TutorialTextMeshProSprite;


    public ObservableList<UIQestEditorTutorialItem> UIQestEditorTutorialItems = new ObservableList<UIQestEditorTutorialItem>();

    void Start() 
    {
       
    }


    /// <summary>
    /// Initializes a newly created view.
    /// </summary>
    public override void Initialize() 
    {
        base.Initialize();        
        // The parent must be a DOJOEdytorView, because the result is used without a null check.
        DOJOEdytorView = Parent as DOJOEdytorView;

        DOJOEdytorView.OnViewInitialized.RemoveListener(()=>{this.InitializeView();});
        DOJOEdytorView.OnViewInitialized.AddListener(()=>{this.InitializeView();});
    }

    /// <summary>
    /// The introduction item is added first, so it leads the joined text.
    /// </summary>
    void InitializeView()
    {
        UIQestEditorTutorialItem t = new UIQestEditorTutorialItem();
        t.Title = string.Empty;
        t.Icons = string.Empty;
        t.Description = ScriptLocalization.Get("Dojo/Editor/Tutorial/TutorialIntroduction");
        this.UIQestEditorTutorialItems.Add(t);

        // Runs from 1 to NumberOfTutorialItems inclusive, so a setting of 3 reads sections 1, 2
        // and 3. A section is added only when its localized title is non-empty.
        for (int i = 1; i < ViewSingleton<DOJOEdytorView>.Instance.ApplicationConfiguration.NumberOfTutorialItems + 1; i++)
        {
            t = new UIQestEditorTutorialItem();

            if(ScriptLocalization.Get("Dojo/Editor/Tutorial/TutorialSection"+i+"Title") != null && ScriptLocalization.Get("Dojo/Editor/Tutorial/TutorialSection"+i+"Title").Length > 0)
            {

                    t.Title = ScriptLocalization.Get("Dojo/Editor/Tutorial/TutorialSection"+i+"Title");
                    // Non-empty icons are pushed down two lines and drawn at 250 percent line
                    // height.
                    t.Icons = string.IsNullOrEmpty(ScriptLocalization.Get("Dojo/Editor/Tutorial/TutorialSection"+i+"Icons")) 
                                ? string.Empty 
                                : "\n\n<line-height=250%>"+ScriptLocalization.Get("Dojo/Editor/Tutorial/TutorialSection"+i+"Icons")+"</line-height>";
                    t.Description = ScriptLocalization.Get("Dojo/Editor/Tutorial/TutorialSection"+i+"Description");

                    this.UIQestEditorTutorialItems.Add(t);
                }
        }

        // The joined text is copied into the label once, after all items are added.
        TutorialDescriptionTextMeshPro.Text.Value = TutorialDescription;

        this.SetValue("TutorialSprite", LoadingSceneManager.currentQuest.GetQuestEnvironment().editorSprites);
        this.SetValue("TutorialTextMeshProSprite", LoadingSceneManager.currentQuest.GetQuestEnvironment().editorTextMeshProSprites);
    }

    #region Update Loop

    private void Update() 
    {
        
        
    }


    #endregion
    

    
}
