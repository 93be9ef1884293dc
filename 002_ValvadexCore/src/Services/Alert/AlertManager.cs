/*
 * Turns running snapshots into spoken-alert events. Each metric goes to its own
 * SingleValueChecker, and the manager compares each checker's latest state with the state it last
 * confirmed to decide what to raise on TtsEvent. At most one event is raised per snapshot: first a
 * metric that newly went abnormal, then metrics that recovered, then a timed briefing. A change
 * counts as announced only after ConfirmStateChange, so changes held back while IsSpeaking is true
 * are reconsidered on later snapshots. _lastTriggeredTime and _abnormalState carry timing and
 * episode state between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Valvadex.Core.Ipc.Beans;
using Valvadex.Core.Patterns;
using Valvadex.Core.Services.Tts;
using Prism.Events;
using Xamarin.Forms;

namespace Valvadex.Core.Services.Alert
{
    public class AlertBean
    {
        public AlertType Type { get; set; }

        public double Weight { get; set; }

        public double AbsoluteWeight { get => Math.Abs(Weight); }

        public DateTime TimeStamp { get; set; }
    }


    public class AlertManager : IDisposable
    {
        public event EventHandler<TtsBean> TtsEvent;

        /// <summary>
        /// While true, PushValue still feeds the checkers but raises no event and confirms no
        /// change, so an alert that turns on and back off during speech is never announced.
        /// </summary>
        public bool IsSpeaking { get; set; }


        /// <summary>
        /// Both intervals are measured from the last event of any kind, not from the last briefing.
        /// </summary>
        private readonly TimeSpan GoodTimeThreshold = TimeSpan.FromSeconds(30);
        private readonly TimeSpan BadTimeThreshold = TimeSpan.FromSeconds(14);
        private DateTime _lastTriggeredTime = DateTime.UtcNow;


        private readonly SingleValueChecker _speedChecker;
        private readonly SingleValueChecker _cadenceChecker;
        private readonly SingleValueChecker _ilrChecker;
        private readonly SingleValueChecker _headAngleChecker;
        private readonly SingleValueChecker _stepWidthChecker;
        private readonly SingleValueChecker _verticalOscillationChecker;
        private readonly SingleValueChecker _symmetryChecker;

        private readonly SingleValueChecker[] _checkers;

        private bool _abnormalState;

        public AlertManager()
        {
            // The first threshold checker decides when a metric turns abnormal, and the second
            // decides whether it stays abnormal; symmetry alone averages its last two values.
            _speedChecker = new SingleValueChecker(AlertType.Speed, new UnderThresholdChecker(10), new UnderThresholdChecker(10.1));
            _cadenceChecker = new SingleValueChecker(AlertType.Cadence, new UnderThresholdChecker(150), new UnderThresholdChecker(155));
            _ilrChecker = new SingleValueChecker(AlertType.Ilr, new OverThresholdChecker(110), new OverThresholdChecker(100));
            _headAngleChecker = new SingleValueChecker(AlertType.HeadAngle,
                new ExceptThresholdChecker(-20, 20),
                new ExceptThresholdChecker(-15, 15));
            _stepWidthChecker = new SingleValueChecker(AlertType.StepWidth, new OverThresholdChecker(0.17), new OverThresholdChecker(0.16));
            _verticalOscillationChecker = new SingleValueChecker(AlertType.VerticalOscillation, new OverThresholdChecker(0.1), new OverThresholdChecker(0.09));
            _symmetryChecker = new SingleValueChecker(AlertType.Symmetry, 2, new OverThresholdChecker(3.0), new OverThresholdChecker(2.7));

            // Array order is priority: if several metrics turn abnormal on the same snapshot, the
            // earliest one here is announced first.
            _checkers = new[]
            {
                _speedChecker, _cadenceChecker, _stepWidthChecker, _ilrChecker, _verticalOscillationChecker,
                _symmetryChecker, _headAngleChecker
            };

            Reset();
        }


        public void Dispose()
        {
            TtsEvent = null;
        }

        public void PushValue(RunningSnapShot snapShot)
        {
            var currentTimeStamp = DateTime.UtcNow;

            // Only state 2 feeds the checkers; a null or any other state resets everything.
            // Missing metrics are pushed as 0.
            if (snapShot.State != null && snapShot.State.Value == 2)
            {
                _cadenceChecker.PushValue(snapShot.Cadence ?? 0);
                _stepWidthChecker.PushValue(snapShot.StepWidth ?? 0);
                _ilrChecker.PushValue(snapShot.Impact ?? 0);
                _verticalOscillationChecker.PushValue(snapShot.VerticalOscillation ?? 0);
                _symmetryChecker.PushValue(snapShot.Balance ?? 0);
                _headAngleChecker.PushValue(snapShot.HeadAngle ?? 0);

                if (IsSpeaking)
                {
                    return;
                }

                // Trigger on state
                SingleValueChecker changedChecker = null;
                // Only the first newly abnormal checker is confirmed; the others keep their
                // pending change and are picked up on later snapshots, one each.
                foreach (var checker in _checkers)
                {
                    if (checker.CurrentOnState && checker.BeforeOnState == false)
                    {
                        changedChecker = checker;
                        changedChecker.ConfirmStateChange();
                        break;
                    }
                }

                if (changedChecker != null)
                {
                    _abnormalState = true;
                    TriggerTts(new TtsAlertOnBean(changedChecker.Type, currentTimeStamp, changedChecker.GetWeight()));
                    return;
                }

                // Trigger off state
                var offList = new List<SingleValueChecker>();
                // Every recovered metric is confirmed and reported together in one event.
                foreach (var checker in _checkers)
                {
                    if (checker.CurrentOnState == false && checker.BeforeOnState)
                    {
                        offList.Add(checker);
                        checker.ConfirmStateChange();
                    }
                }

                if (offList.Count > 0)
                {
                    TriggerTts(new TtsAlertOffBean(offList.Select(checker => checker.Type).ToArray(), currentTimeStamp));
                    return;
                }


                // Trigger good state
                var badList = _checkers.Where(checker => checker.BeforeOnState).ToList();
                // Example: cadence is announced at t=0 and stays abnormal, so the first snapshot
                // at t>=14 s gives a bad briefing, and another follows every 14 s after that. When
                // cadence recovers, the off event restarts the clock, and a good briefing follows
                // 30 s later.
                if (badList.Count == 0)
                {
                    if (currentTimeStamp.Subtract(_lastTriggeredTime) >= GoodTimeThreshold && _abnormalState)
                    {
                        TriggerTts(new TtsAlertGoodBriefing(currentTimeStamp));
                        return;
                    }
                }
                else if (currentTimeStamp.Subtract(_lastTriggeredTime) >= BadTimeThreshold)
                {
                    TriggerTts(new TtsAlertBadBriefing(badList.Select(checker => checker.Type).ToArray(),
                        currentTimeStamp));
                    return;
                }
            }
            else
            {
                Reset();
            }

        }


        /// <summary>
        /// Clearing _abnormalState means a good briefing needs a fresh abnormal episode after a
        /// reset.
        /// </summary>
        public void Reset()
        {
            _speedChecker.Reset();
            _cadenceChecker.Reset();
            _ilrChecker.Reset();
            _headAngleChecker.Reset();
            _stepWidthChecker.Reset();
            _verticalOscillationChecker.Reset();
            _symmetryChecker.Reset();

            _abnormalState = false;
            _lastTriggeredTime = DateTime.UtcNow;
        }


        /// <summary>
        /// Clearing _abnormalState after a good briefing keeps that briefing from repeating every
        /// 30 s.
        /// </summary>
        private void TriggerTts(TtsBean bean)
        {
            TtsEvent?.Invoke(this, bean);
            _lastTriggeredTime = DateTime.UtcNow;
            if (bean is TtsAlertGoodBriefing)
            {
                _abnormalState = false;
            }
        }
    }
}
