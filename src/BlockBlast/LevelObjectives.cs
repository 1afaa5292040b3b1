/*
 * Turns a level's authored goals into live goal trackers, shows them in up to four UI slots, and
 * updates them as pieces are created and destroyed. Init expands the authored list with
 * GetAnalyzedObjectiveDataList, builds one ObjectiveCalculater per enabled entry, then InitUI
 * binds each tracker to a slot and subscribes to its count events. During play, every creation and
 * destruction is passed to all trackers. The creation count and a per-color count of live keys let
 * GetObjectiveObjectToCreate slip keys and boxes into the spawn stream. Other code reaches the
 * component through the static instance set in Awake, and DidWin reports whether every tracker has
 * reached zero.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace BlockBlast
{
    /// <summary>
    /// Authored goal before expansion: color and key goals are split into TotalTypes per-color
    /// goals, each given TotalCount / TotalTypes. Jelly and box goals are switched on by a positive
    /// TotalCount, and only ice goals read IsOn.
    /// </summary>
    [Serializable]
    public class ObjectiveData
    {
        public bool IsOn;
        public GameHandler.LevelObjective ObjectiveType;

        public PlayObject.PlayObjectType mainType;
        public PlayObject.PlayObjectColor subType;

        public int TotalCount;
        public int TotalTypes;
    }

    /// <summary>
    /// Spawn choice returned by the pickers; Sub is set only for keys and keeps the enum's default
    /// value for boxes.
    /// </summary>
    public class MainAndSub
    {
        public PlayObject.PlayObjectType Main;
        public PlayObject.PlayObjectColor Sub;
    }

    /// <summary>
    /// Tracks one goal: CurrentCount counts down from TotalCount on each matching destroy, and
    /// CreatedCount counts up on each matching creation so spawning can stop at TotalCount.
    /// </summary>
    [Serializable]
    public class ObjectiveCalculater
    {
        public Sprite ObjectiveSprite;
        public GameHandler.LevelObjective ObjectiveType;

        public PlayObject.PlayObjectType MainType;
        public PlayObject.PlayObjectColor SubType;

        public int TotalCount; // total objectives
        public int CurrentCount; // the objective current value
        public int CreatedCount; // how many did created to the game ( by random)

        /// <summary>
        /// Slot in the objective UI lists, set by InitUI; both event handlers index
        /// ObjectivesTextsUI and ObjectivesImagesVUI with it.
        /// </summary>
        public int UIIndex;
        /// <summary>
        /// World position of the goal's UI image, returned by a matching destroy; an unmatched
        /// destroy returns Vector3.zero instead.
        /// </summary>
        public Vector3 ObjectivePos;

        public event Action<int> OnCountChanged;
        public event Action OnCountCompleted;

        /// <summary>
        /// MainType and SubType must be set first because the sprite is chosen from them. When
        /// called from CreateAnalizedObjectives, the OnCountChanged raised here reaches no one,
        /// since InitUI subscribes afterwards.
        /// </summary>
        public void Init()
        {
            ObjectiveSprite = PlayObject.GetSpriteByMainType(MainType, SubType);
            CurrentCount = TotalCount;
            OnCountChange();
        }

        /// <summary>
        /// Uses &lt;= because destroys keep decrementing past zero.
        /// </summary>
        public bool IsCompleted()
        {
            return CurrentCount <= 0;
        }

        /// <summary>
        /// With TotalCount 3, creation is allowed while CreatedCount is 0, 1 or 2.
        /// </summary>
        public bool CanCreate()
        {
            return CreatedCount < TotalCount;
        }

        public Vector3 OnPlayobjectDestroyed(PlayObject.PlayObjectType mainType, PlayObject.PlayObjectColor subType)
        {
            Vector3 pos = Vector3.zero;
            bool isMatchedDestroy = false;
            if (MainType == mainType)
            {
                // Normal and MissionKey goals also need the color to match; any other type matches
                // on type alone, so one box goal counts every box whatever its subType.
                if (mainType == PlayObject.PlayObjectType.Normal || mainType == PlayObject.PlayObjectType.MissionKey)
                {
                    if (SubType == subType)
                    {
                        isMatchedDestroy = true;
                    }
                }
                else
                {
                    isMatchedDestroy = true;
                }
            }

            if (isMatchedDestroy)
            {
                // Extra matching destroys push CurrentCount below zero, and the UI handler shows
                // such values as 0.
                CurrentCount--;
                OnCountChange();

                // Fires only on the step that lands exactly on zero, so later destroys that go
                // negative do not raise it again.
                if (OnCountCompleted != null && CurrentCount == 0)
                {
                    OnCountCompleted();
                }

                pos = ObjectivePos;
            }

            return pos;
        }

        /// <summary>
        /// Uses the same type and color match as a destroy but only raises CreatedCount.
        /// </summary>
        public void OnPlayobjectCreated(PlayObject.PlayObjectType mainType, PlayObject.PlayObjectColor subType)
        {
            bool isMatchedCreation = false;
            if (MainType == mainType)
            {
                if (mainType == PlayObject.PlayObjectType.Normal || mainType == PlayObject.PlayObjectType.MissionKey)
                {
                    if (SubType == subType)
                    {
                        isMatchedCreation = true;
                    }
                }
                else
                {
                    isMatchedCreation = true;
                }
            }

            if (isMatchedCreation)
            {
                CreatedCount++;
                // A creation leaves CurrentCount unchanged, so listeners receive the same number
                // again.
                OnCountChange();
            }
        }

        private void OnCountChange()
        {
            if (OnCountChanged != null)
            {
                OnCountChanged(CurrentCount);
            }
        }
    }

    public class LevelObjectives : MonoBehaviour
    {
        /// <summary>
        /// Spawn slots cycle through six values of CreatedIndex: remainder 5 asks for a key and
        /// remainder 2 for a box. So CreatedIndex 11 (11 % 6 = 5) tries a key, 14 (14 % 6 = 2)
        /// tries a box, and other remainders give null.
        /// </summary>
        private const int CreationGap = 6;
        private const int KeysCreationIndex = 5;
        private const int BoxCreationIndex = 2;

        /// <summary>
        /// Assigned in Awake; the key and box pickers read goals through it rather than through
        /// this.
        /// </summary>
        public static LevelObjectives instance;


        /// <summary>
        /// Filled by Init in expanded order, which is also the order in which InitUI hands out
        /// slots. It holds at most four trackers because the expansion switches off entries after
        /// the fourth.
        /// </summary>
        public List<ObjectiveCalculater> AnalizedObjectives = new List<ObjectiveCalculater>();
  
        /// <summary>
        /// Indexed by slot 0 to 3, so a four-goal level needs at least four entries.
        /// </summary>
        public List<Image> ObjectivesImagesUI = new List<Image>();
        public List<Text> ObjectivesTextsUI = new List<Text>();
        /// <summary>
        /// Per-slot objects activated in place of the count text when a goal completes.
        /// </summary>
        public List<GameObject> ObjectivesImagesVUI = new List<GameObject>();

        /// <summary>
        /// When there are fewer than four goals, InitUI walks every index of ObjectivesImagesUI
        /// into these start lists too, so they must be at least as long.
        /// </summary>
        public List<Image> StartObjectivesImagesUI = new List<Image>();
        public List<Text> StartObjectivesTextsUI = new List<Text>();


        public GameObject Finger;

        /// <summary>
        /// Live key count per color: +1 on each key creation and -1 when a destroy is reported
        /// through OnKeyStatusChange. Only colors at exactly 0 are offered a new key.
        /// </summary>
        private Dictionary<PlayObject.PlayObjectColor, int> MissionKeysExists = new Dictionary<PlayObject.PlayObjectColor, int>();

        /// <summary>
        /// Counts every created object of any type and drives the key and box cycle.
        /// </summary>
        private int CreatedIndex;
        public bool HaveBringDown;
        private void Awake()
        {
            instance = this;
        }

        private void Start()
        {
            // The finger hint shows only while the saved preference is not 1, and setting it here
            // keeps it from showing on later runs. The first destroy that counts toward a goal
            // hides it again.
            if (PlayerPrefs.GetInt(Keys.ShowObjectivesFinger) != 1)
            {
                PlayerPrefs.SetInt(Keys.ShowObjectivesFinger, 1);
                Finger.SetActive(true);
            }
        }

        /// <summary>
        /// An empty goal list counts as a win because 0 equals 0.
        /// </summary>
        public bool DidWin()
        {
            int winCount = 0;
            for(int i=0;i<AnalizedObjectives.Count;i++)
            {
                if(AnalizedObjectives[i].IsCompleted())
                {
                    winCount++;
                }
            }

            return winCount == AnalizedObjectives.Count;
        }

        public int GetExsitingKeysCount(PlayObject.PlayObjectColor subType)
        {
            // Seeds an unseen color with 0 so the indexer below cannot throw.
            if (!MissionKeysExists.ContainsKey(subType))
            {
                MissionKeysExists.Add(subType, 0);
            }

            return MissionKeysExists[subType];
        }

        public void OnKeyStatusChange(PlayObject.PlayObjectColor subType,bool destroyed)
        {
            if (!MissionKeysExists.ContainsKey(subType))
            {
                MissionKeysExists.Add(subType, 0);
            }

            // The count has no floor, so more destroy reports than creations leave it negative,
            // and GetObjectivesKeys then skips that color.
            MissionKeysExists[subType] += destroyed ? -1 : 1;
        }


        /// <summary>
        /// Reads CreatedIndex without changing it; the index only moves in OnPlayobjectCreated, so
        /// repeated calls between creations return the same kind of slot.
        /// </summary>
        public MainAndSub GetObjectiveObjectToCreate()
        {
            MainAndSub res = null;
            int index = CreatedIndex % CreationGap;
            if (index == KeysCreationIndex)
            {
                res = GetKeyToCreate();
            }
            else if(index == BoxCreationIndex)
            {
                res = GetBoxToCreate();
            }

            return res;
        }


        /// <summary>
        /// Only the first box goal is used, and the result is null when there is none or its
        /// CreatedCount has reached TotalCount.
        /// </summary>
        public MainAndSub GetBoxToCreate()
        {
            MainAndSub res = null;

            ObjectiveCalculater calc = instance.GetObjectivesBox();
            if (calc != null && calc.CanCreate())
            {
                res = new MainAndSub();
                res.Main = PlayObject.PlayObjectType.UnmatchableDestroyFall;
            }
            return res;
        }

        /// <summary>
        /// Picks among key goals whose color has no live key and prefers the least-created one. For
        /// example, candidates with CreatedCount 2, 0, 1 sort to 0, 1, 2, and the one at 0 is
        /// tried. Only that first candidate is checked, so the result is null if it is already at
        /// TotalCount.
        /// </summary>
        public MainAndSub GetKeyToCreate()
        {
            MainAndSub res = null;

            List<ObjectiveCalculater> calcs = instance.GetObjectivesKeys();
            if (calcs.Count>0)
            {
                if(calcs.Count>1)
                {
                    bool checkedAll = true;
                    // Bubble sort: passes repeat until one finishes without a swap.
                    while (checkedAll)
                    {
                        checkedAll = false;
                        // Walks right to left and swaps neighbours only on strict less-than, so a
                        // lower CreatedCount moves toward index 0 and ties keep their order.
                        for (int i = calcs.Count-1; i >=1; i--)
                        {
                            ObjectiveCalculater right = calcs[i];
                            ObjectiveCalculater left = calcs[i-1];

                            if(right.CreatedCount < left.CreatedCount)
                            {
                                calcs[i - 1] = right;
                                calcs[i] = left;
                                checkedAll = true;
                            }
                        }
                    }
                }


                if (calcs[0].CanCreate())
                {
                    res = new MainAndSub();
                    res.Main = PlayObject.PlayObjectType.MissionKey;
                    res.Sub = calcs[0].SubType;
                }
            }
            return res;
        }

        public void OnPlayobjectCreated(PlayObject playobject)
        {
            // Advances the key and box cycle on every creation, matched or not.
            CreatedIndex++;

            for (int i = 0; i < AnalizedObjectives.Count; i++)
            {
                AnalizedObjectives[i].OnPlayobjectCreated(playobject.MainType, playobject.SubType);
            }

            // Keeps the live key count in step, so GetObjectivesKeys stops offering that color
            // while one of its keys exists.
            if (playobject.MainType == PlayObject.PlayObjectType.MissionKey)
            {
                OnKeyStatusChange(playobject.SubType, false);
            }
        }


        /// <summary>
        /// Notifies every tracker, so one destroy can count toward several goals. It returns the
        /// position of the first tracker that matched and is still at 0 or above, or Vector3.zero
        /// when none qualifies.
        /// </summary>
        public Vector3 OnPlayobjectDestroyed(PlayObject playobject)
        {
            Vector3 pos = Vector3.zero;

            for (int i = 0; i < AnalizedObjectives.Count; i++)
            {
                Vector3 currentPos = AnalizedObjectives[i].OnPlayobjectDestroyed(playobject.MainType, playobject.SubType);
                // A near-zero vector is read as the no-match result. For example, a goal at 1
                // drops to 0 and qualifies, while a goal already at 0 drops to -1 and is skipped.
                if (Vector3.Distance(Vector3.zero, currentPos) > 0.01f)
                {
                    // Skips goals already past zero so extra pieces do not fly to a finished goal; the
                    // first goal left keeps the position.
                    if (AnalizedObjectives[i].CurrentCount >= 0 && Vector3.Distance(Vector3.zero, pos) <= 0.01f)
                    {
                        pos = currentPos;
                    
                        Finger.SetActive(false);
                    }
                }
            }

            return pos;
        }

        /// <summary>
        /// Builds a fresh list so GetKeyToCreate can reorder it without touching
        /// AnalizedObjectives; each lookup here also seeds MissionKeysExists with 0 for that color.
        /// </summary>
        public List<ObjectiveCalculater> GetObjectivesKeys()
        {
            List<ObjectiveCalculater> result = new List<ObjectiveCalculater>();

            for (int i = 0; i < AnalizedObjectives.Count; i++)
            {
                if (AnalizedObjectives[i].MainType == PlayObject.PlayObjectType.MissionKey)
                {
                    if (GetExsitingKeysCount(AnalizedObjectives[i].SubType) == 0)
                    {
                        result.Add(AnalizedObjectives[i]);
                    }
                }
            }

            return result;
        }


        /// <summary>
        /// First box goal in list order, or null.
        /// </summary>
        public ObjectiveCalculater GetObjectivesBox()
        {
            for (int i = 0; i < AnalizedObjectives.Count; i++)
            {
                if (AnalizedObjectives[i].MainType == PlayObject.PlayObjectType.UnmatchableDestroyFall)
                {
                    return AnalizedObjectives[i];
                }
            }

            return null;
        }

        #region UI init

        /// <summary>
        /// Trackers must exist before InitUI runs, because it reads AnalizedObjectives.Count and
        /// binds each tracker to a slot.
        /// </summary>
        public void Init(List<ObjectiveData> objectives)
        {
            CreateAnalizedObjectives(objectives);
            InitUI();
        }

        private void InitUI()
        {
            // Slot layout by goal count: 1 goal uses slot 1, 2 goals use slots 1 and 2, 3 use
            // slots 0 to 2, and 4 use all. The expansion's cap of four keeps i inside this array.
            int[] objectiveImagesIndex = { 0, 1, 2, 3 };
            if (AnalizedObjectives.Count == 1)
            {
                objectiveImagesIndex = new int[] { 1 };
            }
            else if (AnalizedObjectives.Count == 2)
            {
                objectiveImagesIndex = new int[] { 1, 2 };
            }
            else if (AnalizedObjectives.Count == 3)
            {
                objectiveImagesIndex = new int[] { 0, 1, 2 };
            }
            

            UIStartObjectivesPanel.instance.SetObjectiveCount(AnalizedObjectives.Count);
            HaveBringDown = false;

            for (int i = 0; i < AnalizedObjectives.Count; i++)
            {
                AnalizedObjectives[i].UIIndex = objectiveImagesIndex[i];

                ObjectivesImagesUI[objectiveImagesIndex[i]].sprite = AnalizedObjectives[i].ObjectiveSprite;
                ObjectivesTextsUI[objectiveImagesIndex[i]].text = AnalizedObjectives[i].TotalCount.ToString();

                StartObjectivesImagesUI[objectiveImagesIndex[i]].sprite = AnalizedObjectives[i].ObjectiveSprite;
                StartObjectivesTextsUI[objectiveImagesIndex[i]].text = AnalizedObjectives[i].TotalCount.ToString();

                ObjectiveCalculater calc =  AnalizedObjectives[i];
                // Captured once, from the slot image's world position at this moment.
                calc.ObjectivePos = ObjectivesImagesUI[objectiveImagesIndex[i]].transform.position;

                // calc is declared inside the loop, so each handler sees its own tracker; negative
                // counts are displayed as 0.
                calc.OnCountChanged += (int obj) => {
                    ObjectivesTextsUI[calc.UIIndex].text = (obj<0 ? 0 : obj).ToString();
                };

                calc.OnCountCompleted += () =>{
                    ObjectivesTextsUI[calc.UIIndex].gameObject.SetActive(false);
                    ObjectivesImagesVUI[calc.UIIndex].gameObject.SetActive(true);
                };

                if (calc.ObjectiveType == GameHandler.LevelObjective.BringDown)
                {
                    HaveBringDown = true;
                    // bring down objective requires to explain
                    
                }
            }

            if(HaveBringDown)
            {
                // Shown while the saved flag is not 1. Invoke finds the method by its name string,
                // so renaming ShowBringDownInstructions breaks the call without a compile error.
                if (PlayerPrefs.GetInt(Keys.WinBringDown) != 1)
                {
                    Invoke("ShowBringDownInstructions", 1);
                }
            }

            // With four goals every slot is in use, so the hiding pass is skipped.
            if (AnalizedObjectives.Count != 4)
            {
                for (int i = 0; i < ObjectivesImagesUI.Count; i++)
                {
                    bool shouldShow = false;
                    for (int j = 0; j < objectiveImagesIndex.Length; j++)
                    {
                        if (i == objectiveImagesIndex[j])
                        {
                            shouldShow = true;
                            break;
                        }
                    }

                    ObjectivesImagesUI[i].gameObject.SetActive(shouldShow);

                    StartObjectivesImagesUI[i].gameObject.SetActive(shouldShow);
                    StartObjectivesTextsUI[i].gameObject.SetActive(shouldShow);
                }
            }
        }

        private void ShowBringDownInstructions()
        {
            // Opens the instructions panel with the bring-down section on and the boost section
            // off.
            InstructionsPanel panel = PanelController.instance.InstructionsPanel.gameObject.GetComponent<InstructionsPanel>();
            panel.BringDownParent.SetActive(true);
            panel.BoostParent.SetActive(false);
            panel.Show();
        }

        /// <summary>
        /// Always expands with level 1, so the color order is the same for every level; entries
        /// switched off during expansion get no tracker.
        /// </summary>
        private void CreateAnalizedObjectives(List<ObjectiveData> objectives)
        {
            List<ObjectiveData> analized = GetAnalyzedObjectiveDataList(objectives, 1);
            for (int i = 0; i < analized.Count; i++)
            {
                if (!analized[i].IsOn)
                {
                    continue;
                }
                ObjectiveCalculater calc = new ObjectiveCalculater();
                calc.ObjectiveType = analized[i].ObjectiveType;
                calc.MainType = analized[i].mainType;
                calc.SubType = analized[i].subType;
                calc.TotalCount = analized[i].TotalCount;

                calc.Init();

                AnalizedObjectives.Add(calc);
            }
        }

        #endregion

        /// <summary>
        /// Expands authored goals into one entry per color or object type. Color goals take their
        /// colors from GetIntsByLevel(MaxColor, level, 1): with MaxColor 5 and level 1 that gives
        /// 2, 3, 4, 5, 1, and TotalTypes 2 with TotalCount 25 yields colors 2 and 3 at 25 / 2 = 12
        /// each. Key goals use GetIntsByLevel(3, level, 7), which for level 1 is 8, 9, 7. Types
        /// beyond the available colors are skipped, TotalTypes 0 adds nothing, and other objective
        /// types add no entry.
        /// </summary>
        public static List<ObjectiveData> GetAnalyzedObjectiveDataList(List<ObjectiveData> objectives,int level)
        {
            List<ObjectiveData> newObjectives = new List<ObjectiveData>();

            for (int i = 0; i < objectives.Count; i++)
            {
                if (objectives[i].ObjectiveType == GameHandler.LevelObjective.CollectColor)
                {
                    int[] collects = GetIntsByLevel(GameHandler.instance.MaxColor, level, 1);
                    PlayObject.PlayObjectColor[] sub = new PlayObject.PlayObjectColor[collects.Length];

                    for (int s = 0; s < collects.Length; s++)
                    {
                        sub[s] = (PlayObject.PlayObjectColor)collects[s];
                    }

                    for (int j = 0; j < objectives[i].TotalTypes; j++)
                    {
                        if (j >= sub.Length)
                        {
                            continue;
                        }

                        ObjectiveData newObj = new ObjectiveData();
                        newObj.IsOn = true;

                        newObj.ObjectiveType = GameHandler.LevelObjective.CollectColor;
                        newObj.mainType = PlayObject.PlayObjectType.Normal;
                        newObj.subType = sub[j];
                        newObj.TotalCount = objectives[i].TotalCount / objectives[i].TotalTypes;
                        newObjectives.Add(newObj);
                    }
                }
                else if (objectives[i].ObjectiveType == GameHandler.LevelObjective.BringDown)
                {
                    int[] bringdown = GetIntsByLevel(3,level,7);

                    PlayObject.PlayObjectColor[] keyColors = new PlayObject.PlayObjectColor[bringdown.Length];
                    for (int s = 0; s < bringdown.Length; s++)
                    {
                        keyColors[s] = (PlayObject.PlayObjectColor)bringdown[s];
                    }

                    for (int j = 0; j < objectives[i].TotalTypes; j++)
                    {
                        if (j >= keyColors.Length)
                        {
                            continue;
                        }

                        ObjectiveData newObj = new ObjectiveData();
                        newObj.IsOn = true;
                        newObj.ObjectiveType = GameHandler.LevelObjective.BringDown;
                        newObj.mainType = PlayObject.PlayObjectType.MissionKey;
                        newObj.subType = keyColors[j];
                        newObj.TotalCount = objectives[i].TotalCount / objectives[i].TotalTypes;
                        newObjectives.Add(newObj);
                    }
                }
                else if (objectives[i].ObjectiveType == GameHandler.LevelObjective.CollectJelly)
                {
                    ObjectiveData newObj = new ObjectiveData();

                    // Enabled only by a positive count; the authored IsOn is not read for jelly,
                    // and the same holds for box goals below.
                    newObj.IsOn = objectives[i].TotalCount>0;
                    newObj.ObjectiveType = GameHandler.LevelObjective.CollectJelly;
                    newObj.mainType = PlayObject.PlayObjectType.TileCollectable;
                    newObj.TotalCount = objectives[i].TotalCount;
                    newObjectives.Add(newObj);
                }
                else if (objectives[i].ObjectiveType == GameHandler.LevelObjective.CollectIce)
                {
                    ObjectiveData newObj = new ObjectiveData();

                    // Unlike jelly and box goals, ice goals keep the authored IsOn.
                    newObj.IsOn = objectives[i].IsOn;
                    newObj.ObjectiveType = GameHandler.LevelObjective.CollectIce;
                    newObj.mainType = PlayObject.PlayObjectType.UnmatchableDestroyStay;
                    newObj.TotalCount = objectives[i].TotalCount;
                    newObjectives.Add(newObj);
                }
                else if (objectives[i].ObjectiveType == GameHandler.LevelObjective.CollectBox)
                {
                    ObjectiveData newObj = new ObjectiveData();

                    newObj.IsOn = objectives[i].TotalCount > 0;
                    newObj.ObjectiveType = GameHandler.LevelObjective.CollectBox;
                    newObj.mainType = PlayObject.PlayObjectType.UnmatchableDestroyFall;
                    newObj.TotalCount = objectives[i].TotalCount;
                    newObjectives.Add(newObj);
                }
            }

            // make sure jelly is first objectives
            for (int i=0;i<newObjectives.Count;i++)
            {
                // Swaps each jelly entry into index 0 and moves the old first entry into the
                // jelly's former slot; with several jelly entries, the last one ends up first.
                // Because this runs before the cap, the jelly goal at index 0 is never the one the
                // cap switches off.
                if (newObjectives[i].ObjectiveType == GameHandler.LevelObjective.CollectJelly)
                {
                    ObjectiveData t = newObjectives[0];
                    newObjectives[0] = newObjectives[i];
                    newObjectives[i] = t;
                }
            }


            // make sure only max of 4 objectives

            int countIfOn = 0;
            // Counts enabled entries in order and switches off every entry from the fifth enabled
            // one onward; six enabled entries leave only the first four on.
            for (int i = 0; i < newObjectives.Count; i++)
            {
                if (newObjectives[i].IsOn)
                {
                    countIfOn++;
                }

                if (countIfOn > 4)
                {
                    newObjectives[i].IsOn = false;
                }
            }

            return newObjectives;
        }

        /// <summary>
        /// Returns 0 to max-1 rotated to start at level % max, each plus offset; max 3, level 4,
        /// offset 7 gives 8, 9, 7. max must be positive, because level % 0 throws.
        /// </summary>
        public static int[] GetIntsByLevel(int max, int level, int offset=0)
        {
            int firstElement = level % max;
            int[] result = new int[max];
            for (int i = 0; i < max; i++)
            {
                result[i] = ((firstElement + i) % (max)) + offset;
            }

            return result;
        }
    }
}
