/*
 * Builds and keeps a scrolling list of challenge rows, where each entry holds one of two kinds of
 * challenge record. PopulateItems stores the entries and pushes the pending count to other
 * screens. It then creates widgets only for the visible rows plus a buffer. SetNextItemInMenu
 * rebinds a reused widget to the entry at its stored index, so both methods must keep the same
 * binding rules. Row callbacks write back into the shared list: a buzz update patches the stored
 * expiry time, and a deletion removes the entry, prunes the saved sent challenges and rebuilds the
 * whole menu.
 */
using System;
using System.Collections.Generic;
using SelneRa;
using UnityEngine;
    public class UiChallengesMenu : CGUIMenu 
    {
        #region Public Variables

        public Action<int> OnChallengeCountUpdated;
        /// <summary>
        /// Raised with the record of an entry removed because its row was deleted.
        /// </summary>
        public Action<CGChallengeData> OnUpdatedChallenges;
        public UiChallenges _ChallengesUI;
        /// <summary>
        /// Flipped once for each row PopulateItems builds; this class never reads it.
        /// </summary>
        [HideInInspector]
        public bool _ShowBG = true;

        #endregion


        #region Private Variables

        /// <summary>
        /// Shared by population, widget rebinding and the row callbacks. PopulateItems stores the
        /// caller's list reference rather than a copy, so removals on deletion also change the
        /// caller's list.
        /// </summary>
        private List<ChallengesData> mChallenges = new List<ChallengesData>();

        #endregion

        #region Public Methods

        public void PopulateItems(List<ChallengesData> inData)
        {
           ClearMenu();
            mChallenges = inData;
            // An empty list leaves mMaxItems at its previous value.
            if(inData!=null && inData.Count>0)
                mMaxItems = mChallenges.Count;
            UpdateChallengeCount();
            // Widgets are built only for visible rows plus buffer. For example, 6 visible, 2
            // buffer and 20 entries builds 8 widgets; later entries are bound through
            // SetNextItemInMenu.
            for (int i = 0; i < mItemsInMenu + _BufferItemsCount; i++)
            {
                if (mChallenges.Count > i)
                {
                    _ShowBG = !_ShowBG;
                    GameObject go = AddTemplateWidget();
                    go.name = i.ToString();

                    ChallengesData data = mChallenges[i];
                    UiChallengeItem item = go.GetComponent<UiChallengeItem>();
                    // A record counts only if its ChallengeID is non-empty, and the first kind
                    // wins when an entry holds both.
                    if (data._Challenged != null && !string.IsNullOrEmpty(data._Challenged.ChallengeID))
                    {
                        
                        item.Init(data._Challenged);
                        // Cleared before subscribing so a widget built again keeps a single
                        // handler.
                        item.OnChallengeItemDeleted = null;
                        item.OnChallengeItemDeleted += OnChallengeItemDeleted;
                    }
                    else if (data._BeingChallenged != null && !string.IsNullOrEmpty(data._BeingChallenged.ChallengeID))
                    {
                        item.Init(data._BeingChallenged);
                        // A second-kind record shows the awaiting text filled with the opponent's
                        // name.
                        item._ChallengeText.text = string.Format(Localization.Get("challenge_awaiting_text"),
                            data._BeingChallenged.OpponentName);
                        item.OnChallengeUpdated = null;
                        item.OnChallengeUpdated += OnChallengeUpdated;
                        item.OnChallengeItemDeleted = null;
                        item.OnChallengeItemDeleted += OnChallengeItemDeleted;
                        // The nudge button stays disabled until the record's buzz time has
                        // expired.
                        item._NudgeBtn.SetDisabled(!data._BeingChallenged.HasBuzzExpired());
                    }
                    else
                    {
                        // An entry with neither valid record gets an empty row through Init(null).
                        item.Init(null);
                    }

                    CGWidget widget = go.GetComponent<CGWidget>();
                    if (widget != null)
                    {
                        // Stores the list index so SetNextItemInMenu can map the widget back to
                        // its entry.
                        widget.SetIndex(i);
                    }

                    go.SetActive(true);
                }
            }

            if (_ScrollView != null)
            {
                // Resets the scroll position after a 0.5 second delay.
                _ScrollView.Invoke("ResetPosition", 0.5f);
            }

            _Grid.DelayedReposition();
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Keeps the stored entry in step with a row's buzz, so a widget rebound later sets the
        /// nudge button from the new time. Only BuzzExpireTime is copied, into every second-kind
        /// record with the same ChallengeID.
        /// </summary>
        void OnChallengeUpdated(CGChallengeData inData)
        {
            if (mChallenges != null && inData != null)
            {
                for (int i = 0; i < mChallenges.Count; i++)
                {
                    if (mChallenges[i]._BeingChallenged!=null && mChallenges[i]._BeingChallenged.ChallengeID == inData.ChallengeID)
                    {
                        mChallenges[i]._BeingChallenged.BuzzExpireTime = inData.BuzzExpireTime;
                    }
                }
            }
        }

        /// <summary>
        /// Counts entries whose first-kind record is non-null, even if its ID is empty, and pushes
        /// that number to the bottom bar and the play-with-friends screen; for example, 3 of 5
        /// entries holding one gives 3.
        /// </summary>
        void UpdateChallengeCount()
        {
            int count = 0;
            foreach (var data in mChallenges)
            {
                if (data._Challenged != null)
                {
                    count += 1;
                }
            }

            var bottomBar = GuiSingleton<UiBottomBar>.Instance;
            bottomBar.pChallengesCount = count;
            GuiSingleton<UiPlayWithFriends>.Instance.OnChallengesUpdated(count);
        }

        #endregion

        /// <summary>
        /// Rebinds a widget to the entry at its stored index, using the same rules as PopulateItems
        /// but calling Reset first to clear the previous entry's state. An index outside the list
        /// leaves the widget as the base call left it.
        /// </summary>
        protected override void SetNextItemInMenu(CGWidget inWidget)
        {
            base.SetNextItemInMenu(inWidget);
            if (inWidget != null)
            {
                try
                {
                    if (mChallenges != null && mChallenges.Count > inWidget.GetIndex() && inWidget.GetIndex() >= 0)
                    {
                        ChallengesData data = mChallenges[inWidget.GetIndex()];
                        inWidget.name = inWidget.GetIndex().ToString();

                        UiChallengeItem item = inWidget.gameObject.GetComponent<UiChallengeItem>();
                        if (item != null)
                        {
                            item.Reset();
                            if (data._Challenged != null && !string.IsNullOrEmpty(data._Challenged.ChallengeID))
                            {
                                
                                item.OnChallengeItemDeleted = null;
                                item.Init(data._Challenged);
                                item.OnChallengeItemDeleted += OnChallengeItemDeleted;
                            }
                            else if (data._BeingChallenged != null &&
                                     !string.IsNullOrEmpty(data._BeingChallenged.ChallengeID))
                            {
                                item.Init(data._BeingChallenged);
                                item.OnChallengeUpdated = null;
                                // Plain assignment after clearing gives the same single
                                // subscription as += does elsewhere.
                                item.OnChallengeUpdated = OnChallengeUpdated;
                                
                                item.OnChallengeItemDeleted = null;
                                item.OnChallengeItemDeleted += OnChallengeItemDeleted;
                                item._ChallengeText.text = string.Format(Localization.Get("challenge_awaiting_text"),
                                    data._BeingChallenged.OpponentName);
                                item._NudgeBtn.SetDisabled(!data._BeingChallenged.HasBuzzExpired());
                            }
                            else
                            {
                                item.Init(null);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // Binding errors are logged with the widget index instead of thrown, so one
                    // bad entry does not stop the menu.
                    Debug.LogError(e.Message + " : " + inWidget.GetIndex());
                }
            }
        }
        
        /// <summary>
        /// Deletes every saved challenge with this ID, not just the first, and writes the list back
        /// only when something was removed.
        /// </summary>
        void RemoveChallengeFromHistory(string inChallengeId)
        {
            List<CGChallengeData> savedList = PWFModeManager.GetSavedChallenges();
            if (savedList != null)
            {
                bool didRemove = false; 
                CGDebug.Log("Awaiting responses from " + savedList.Count, CGDebug.Mask.Gameplay, CGDebug.Priority.Low);
                for (int i = 0; i < savedList.Count; i++)
                {
                    if (savedList[i].ChallengeID == inChallengeId)
                    {
                        // remove from saved data as we already got the response to it
                        CGDebug.Log("Received response, skipping this item", CGDebug.Mask.Gameplay, CGDebug.Priority.Low);
                        savedList.RemoveAt(i);
                        // Steps back after RemoveAt so the element shifted into slot i is still
                        // checked; for example, with IDs A, B, B and target B, both Bs are
                        // removed.
                        i--;
                        didRemove = true;
                    }
                }

                if (didRemove)
                {
                    PWFModeManager.SaveToSentChallenges(savedList);
                }
            }
        }

        /// <summary>
        /// Finds the first entry whose record equals the deleted row's data by ==, removes it and
        /// reports it. It then rebuilds the menu, which also refreshes the pending count.
        /// </summary>
        private void OnChallengeItemDeleted(UiChallengeItem item)
        {
            RemoveChallengeFromHistory(item.pChallengeData.ChallengeID);
            foreach (var data in mChallenges)
            {
                if (data._BeingChallenged!=null && data._BeingChallenged == item.pChallengeData)
                {
                    mChallenges.Remove(data);
                    if (OnUpdatedChallenges != null)
                    {
                        OnUpdatedChallenges(data._BeingChallenged);
                    }

                    // Leaving the foreach right after Remove is required, because continuing to
                    // enumerate a modified List throws.
                    break;
                }

                if (data._Challenged != null && data._Challenged == item.pChallengeData)
                {
                    mChallenges.Remove(data);
                    if (OnUpdatedChallenges != null)
                    {
                        OnUpdatedChallenges(data._Challenged);
                    }

                    break;
                }
            }

            _Grid.DelayedReposition();
            // A full rebuild is needed because the removal shifts the indices of all later
            // entries.
            PopulateItems(mChallenges);
            if (_ChallengesUI != null)
            {
                // Reports the total of both kinds, unlike UpdateChallengeCount, which counts only
                // first-kind records.
                _ChallengesUI.UpdateChallengesCount(mChallenges.Count);
            }
        }
    }
