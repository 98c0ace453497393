/*
 * Keeps the record section of the channel info view in step with any recording on the current
 * graph. The constructor adds two tap handlers, subscribes to the static UpdateRecordState event
 * and draws the initial state. Tapping the size text flips the global bytes option, and tapping
 * the record image opens the record list for the active recording. Engine record events are
 * filtered to the current graph and then run on the UI thread, where the file name is stored and
 * SetRecordMode picks one of four state modes from the recording flag and EPG visibility.
 * OnDestroy must be called, because the static event otherwise keeps this object referenced.
 */
using System;
using BaseEngine;
using CPC.Engines;
using CPC.PlatformDepended;
using UIC.OSD.ChannelInfo;
using UIC.PlatformDepended;

namespace PriroRel.OSD.ChannelInfo
{
    internal class ChannelInfoRecordInfoModel
    {
        private ChannelInfoViews _Views;
        private ChannelInfoModelState _State;
        private ChannelInfoModel _ChannelInfoMode;
        private Info2LinesManager _Info2LinesManager;
        private EStateMode _StateMode;
        /// <summary>
        /// Reads the global current graph status. A missing status counts as no error.
        /// </summary>
        private bool IsErrorState
        {
            get
            {
                GraphStatus s = GraphStatus.g_CurrentStatus;
                if (s != null)
                    return s.IsError;
                return false;
            }
        }

        private bool _RecordMode;
        /// <summary>
        /// True while SetRecordSize holds a record status. OnDestroy clears that status.
        /// </summary>
        public bool IsRecoringState
        {
            get { return _RecordStatus != null; }
        }
        private RecordStatus _RecordStatus;
        /// <summary>
        /// Overwritten by SetRecordSize from the record status, or by OnRecord from the event's
        /// file name, with the path removed by RemoveRecordPathIfNeed.
        /// </summary>
        private string _RecordFileName = "no file name!"; //without path

        /// <summary>
        /// Record_ or Info_ follows the recording flag. When EPG is visible the _Down variant is
        /// used, otherwise _EPG. The initial None never matches a computed mode, so the first mode
        /// change always applies.
        /// </summary>
        private enum EStateMode { None, Record_EPG, Info_EPG, Record_Down, Info_Down }

        public ChannelInfoRecordInfoModel(ChannelInfoViews views, ChannelInfoModelState s, ChannelInfoModel model, Info2LinesManager i2l)
        {
            _Info2LinesManager = i2l;

            _Views = views;
            _State = s;
            _ChannelInfoMode = model;

            _Views._RecordSizeText.GestureRecognizers.Add(new Xamarin.Forms.TapGestureRecognizer()
            {
                Command = new Xamarin.Forms.Command(RecordSize_Click)
            });

            _Views._RecordImage.GestureRecognizers.Add(new Xamarin.Forms.TapGestureRecognizer()
            {
                Command = new Xamarin.Forms.Command(() =>
                {
                    UIC.PopupDialogs.DialogParams param = new UIC.PopupDialogs.DialogParams(views.OwnerAppWindow);
                    // The dialog opens only when the graph has an active recording. That
                    // recording's id is passed in the Tag.
                    RecordProcessID id = Main.GetCurrentGraph().IsAnyRecordingInGraph();
                    if (id != null)
                    {
                        param.Tag = id;

                        PlatformDialogs.PopupBaseUIElemetsDlg(UIC.PopupDialogs.EUIElementsDialogID.RecordListDlg, param);
                    }
                })
            });

            StaticEngineEvents.UpdateRecordState += OnRecord;
            InitRecordInfo();
        }

        public void OnDestroy()
        {
            StaticEngineEvents.UpdateRecordState -= OnRecord;
            _RecordStatus = null;
        }

        private void RecordSize_Click()
        {
            UIC.Options.bRecordSizeinBytes = !UIC.Options.bRecordSizeinBytes;
            SetRecordSize();
        }

        private void InitRecordInfo()
        {
            // If the shared state already marks recording, only the file name and size are redrawn
            // and SetRecordMode is not called.
            if (_State.bRecording)
            {
                if (_Views._RecordFileNameText != null)
                    _Views._RecordFileNameText.SetTextAndHideIfEmpty(_RecordFileName);

                SetRecordSize();
                return;
            }

            Graph g = Main.GetCurrentGraph();
            RecordProcessID id = g?.IsAnyRecordingInGraph();
            // force skips only the early return. The UI-thread block still applies the mode only
            // if it differs from _StateMode and the model is working.
            SetRecordMode(id != null, true);
            if (id != null)
            {
                SetRecordSize();
                if (_Views._RecordFileNameText != null)
                    _Views._RecordFileNameText.SetTextAndHideIfEmpty(_RecordFileName);
            }
        }

        private void OnRecord(RecordProcessID recID, ERecordUpdateType state, string fname, CPC.Scheduler.ESchedulerCommand finishComand)
        {
            Graph g = Main.GetCurrentGraph();
            // Ignores events when there is no current graph or when the record belongs to another
            // graph. A null recID passes this filter.
            if (g == null || recID != null && !g.ID.Equals(recID.GetGraphID()))
                return;

            lock (_ChannelInfoMode)
            {
                if (IsErrorState)
                    return;

                // Execute and Pause count as recording. Every other update type hides the record
                // section.
                bool en = (state == ERecordUpdateType.Execute || state == ERecordUpdateType.Pause);
                // Both the event thread and the posted UI action lock _ChannelInfoMode, so the
                // file name write and the mode change are serialized.
                Sync.UIRunAsync(() =>
                {
                    lock (_ChannelInfoMode)
                    {
                        _RecordFileName = Tools.MyFolders.RemoveRecordPathIfNeed(fname);
                        SetRecordMode(en, false);
                    }
                });
            }
        }


        public void SetRecordSize()
        {
            // Empty text is passed when nothing is recording, so the size text is hidden.
            string s = "";
            Graph g = Main.GetCurrentGraph();
            if (g == null)
                _RecordStatus = null;
            else
            {
                RecordProcessID ID = g.IsAnyRecordingInGraph();
                if (ID == null)
                    _RecordStatus = null;
                else
                {
                    // The status is fetched fresh on each call, and its formatting follows the
                    // bytes option toggled by RecordSize_Click.
                    _RecordStatus = ID.GetStatus();
                    _RecordFileName = Tools.MyFolders.RemoveRecordPathIfNeed(_RecordStatus.m_FileName);
                }
            }

            if (_RecordStatus != null)
                s = ChannelInfoFunctions.GetRecordDurationOrSizeStr(_RecordStatus);

            _Views._RecordSizeText.SetTextAndHideIfEmpty(s);
        }

        public void SetRecordMode(bool en, bool force)
        {
            // bRecording is updated before the error check, so the shared state tracks recording
            // even while an error blocks view changes.
            _State.bRecording = en;

            if (IsErrorState)
                return;

            _RecordMode = en;

            bool epg = _Views.IsCurrentEpgVisible;
            // For example, recording with EPG visible gives Record_Down, and not recording with
            // EPG hidden gives Info_EPG.
            EStateMode ns = en ? (epg ? EStateMode.Record_Down : EStateMode.Record_EPG) : (epg ? EStateMode.Info_Down : EStateMode.Info_EPG);
            if (_StateMode == ns && !force)
                return;

            Sync.UIRunAsync(() =>
            {
                lock (this)
                {
                    // Compared again on the UI thread because an earlier queued call may already
                    // have set _StateMode. Nothing is done once the model has stopped working.
                    if (_ChannelInfoMode._bWorking && _StateMode != ns)
                    {
                        _StateMode = ns;
                        _Views._RecordInfoLayout.IsVisible = _State.bRecording;
                        if (_State.bRecording)
                        {
                            if (_Views._RecordFileNameText != null)
                                _Views._RecordFileNameText.SetTextAndHideIfEmpty(_RecordFileName);
                            SetRecordSize();
                        }
                       
                    }
                }
            });
        }

    }
}
