/*
 * Feeds each running snapshot into seven per-metric SingleValueChecker instances and decides which
 * single spoken message, if any, to raise through TtsEvent. Thresholds come from the stored
 * preferences through ApplySensitivitySetting, which Reset calls. As a result, the constructor's
 * own thresholds are replaced at once, and preferences are re-read whenever a snapshot's State is
 * not 2. For a State 2 snapshot, PushValue pushes every available metric and then picks, in
 * priority order, a newly-on alert, then newly-cleared alerts, then a good or bad briefing gated
 * by the time since the last message. TriggerTts records that time.
 */
using System;
using System.Linq;
using Valvadex.Models.Beans;
using Valvadex.Services.Tts;
using Valvadex.Services.Alert.Configs;
using Valvadex.Services.Preferences;
using Valvadex.Services.Alert.Threshold;
using Valvadex.Core.Services.Alert;

namespace Valvadex.Services.Alert
{
	public class AlertManager : IDisposable
	{
		/// <summary>
		/// Thresholds
		/// </summary>
		private readonly SingleValueChecker _cadenceChecker;
		private readonly SingleValueChecker _shockChecker;
		private readonly SingleValueChecker _headAngleChecker;
		private readonly SingleValueChecker _stepWidthChecker;
		private readonly SingleValueChecker _verticalOscillationChecker;
		private readonly SingleValueChecker _symmetryChecker;
		private readonly SingleValueChecker _paceChecker;

		/// <summary>
		/// Priority order for newly-on alerts: the first entry that has turned on wins, and the
		/// rest wait for later snapshots.
		/// </summary>
		private readonly SingleValueChecker[] _checkers;

		/// <summary>
		/// TTS Handler / Triggered when an alert is TTSed
		/// </summary>
		public event EventHandler<TtsBean> TtsEvent;

		/// <summary>
        /// 無効なアラートの設定値を取得/設定するプロパティ
        /// </summary>
		public AlertPickerConfig DisabledAlertConfig { get; set; }

		/// <summary>
        /// 無効なケイデンスアラートの設定値を取得/設定するプロパティ
        /// </summary>
		public AlertPickerConfig DisabledCadenceAlertConfig { get; set; }

		/// <summary>
		/// Minimum quiet time since the last spoken message before a good briefing (30 s) or a
		/// repeated bad briefing (14 s) may be raised.
		/// </summary>
		private readonly TimeSpan GoodTimeThreshold = TimeSpan.FromSeconds(30);
		private readonly TimeSpan BadTimeThreshold = TimeSpan.FromSeconds(14);

		/// <summary>
		/// 音声が話されている状態かを取得/設定するプロパティ
		/// </summary>
		public bool IsSpeaking { get; set; } = false;

		/// <summary>
		/// Time of the last TtsEvent or Reset; both briefing timers measure from here.
		/// </summary>
		private DateTime _lastTriggeredTime = DateTime.UtcNow;
		/// <summary>
		/// Set when an on alert is announced and cleared by the good briefing or by Reset, so a
		/// good briefing only follows a period that had an alert.
		/// </summary>
		private bool _abnormalState = false;

		public AlertManager()
		{
			// Create Checkers
			_cadenceChecker = new SingleValueChecker(
				AlertType.Cadence,
				new UnderThresholdChecker(150),
				new UnderThresholdChecker(155));
			_shockChecker = new SingleValueChecker(
				AlertType.Shock,
				new OverThresholdChecker(110),
				new OverThresholdChecker(100));
			_headAngleChecker = new SingleValueChecker(
				AlertType.HeadAngle,
				new ExceptThresholdChecker(-20.0, 20.0),
				new ExceptThresholdChecker(-15.0, 15.0));
			_stepWidthChecker = new SingleValueChecker(
				AlertType.StepWidth,
				new OverThresholdChecker(0.17),
				new OverThresholdChecker(0.16));
			_verticalOscillationChecker = new SingleValueChecker(
				AlertType.VerticalOscillation,
				new OverThresholdChecker(0.10),
				new OverThresholdChecker(0.09));
			// Symmetry averages 2 readings and pace averages 3; the other metrics use a window of
			// 1, so each of their readings is tested alone.
			_symmetryChecker = new SingleValueChecker(
				AlertType.Symmetry, 2,
				new ExceptThresholdChecker(-3, 3),
				new ExceptThresholdChecker(-2.7, 2.7));
			_paceChecker = new SingleValueChecker(
				AlertType.Pace, 3,
				new ExceptThresholdChecker(1.666, 5.555),
				new ExceptThresholdChecker(1.833, 4.995));

			_checkers = new[]
			{
				_cadenceChecker,
				_stepWidthChecker,
				_shockChecker,
				_verticalOscillationChecker,
				_symmetryChecker,
				_headAngleChecker,
				_paceChecker
			};

			// Create options
			DisabledAlertConfig = AlertPickerConfig.MakeDisabledAlertConfig(false);
			// The disabled configs must exist before Reset, because Reset runs
			// ApplySensitivitySetting, which falls back to them for any metric whose alert is
			// turned off.
			DisabledCadenceAlertConfig = AlertPickerConfig.MakeDisabledAlertConfig(true);

			// Start
			Reset();
		}

		/// <summary>
		/// Only State 2 feeds the checkers; any other State resets all checkers, timers and
		/// thresholds. At most one TtsEvent is raised per call.
		/// </summary>
		public void PushValue(RunningSnapShot snapShot)
		{
			var now = DateTime.UtcNow;

			switch (snapShot.State)
			{
				case 2:
					// While speech is playing, the whole snapshot is dropped, so no readings enter
					// the windows and no state is announced.
					if (IsSpeaking)
					{
						return;
					}
					// A null or NaN metric is skipped, which leaves that checker's window and
					// state unchanged.
					if (!float.IsNaN(snapShot.Cadence ?? float.NaN))
					{
						_cadenceChecker.PushValue((double)snapShot.Cadence);
					}
					if (!float.IsNaN(snapShot.StepWidth ?? float.NaN))
					{
						_stepWidthChecker.PushValue((double)snapShot.StepWidth);
					}
					if (!float.IsNaN(snapShot.Impact ?? float.NaN))
					{
						_shockChecker.PushValue((double)snapShot.Impact);
					}
					if (!float.IsNaN(snapShot.VerticalOscillation ?? float.NaN))
					{
						_verticalOscillationChecker.PushValue((double)snapShot.VerticalOscillation);
					}
					if (!float.IsNaN(snapShot.Balance ?? float.NaN))
					{
						_symmetryChecker.PushValue((double)snapShot.Balance);
					}
					if (!float.IsNaN(snapShot.HeadAngle ?? float.NaN))
					{
						_headAngleChecker.PushValue((double)snapShot.HeadAngle);
					}
					if (!double.IsNaN(snapShot.Speed.ToMps()))
					{
						if (snapShot.Speed.ToMps().Equals(0.0))
						{
							_paceChecker.PushValue(0.0);
						}
						else
						{
							_paceChecker.PushValue(snapShot.Speed.ToMps());
						}
					}

					// TTS
					SingleValueChecker targetChecker = null;
					// The first checker in _checkers order that is on but unconfirmed is confirmed
					// and announced with its signed weight. For example, if cadence and shock turn
					// on together, cadence is announced now and shock on a later snapshot,
					// provided it is still on then.
					foreach (var checker in _checkers)
					{
						if (checker.CurrentOnState && !checker.BeforeOnState)
						{
							targetChecker = checker;
							targetChecker.ConfirmStateChange();
							break;
						}
					}
					if (targetChecker != null)
					{
						// Alert ON
						_abnormalState = true;
						TriggerTts(new TtsAlertOnBean(targetChecker.Type, now, targetChecker.GetWeight()));
						return;
					}

					// Off
					var offCheckers = new[] { _cadenceChecker, _stepWidthChecker, _shockChecker, _verticalOscillationChecker, _symmetryChecker, _headAngleChecker, _paceChecker }.ToList();
					// Taken before any off transitions are confirmed. It is only used when there
					// are none, and in that case it holds exactly the alerts that are still on.
					var onCheckers = _checkers.Where(checker => checker.BeforeOnState).ToList();

					// それぞれのアラートについてTTS
					offCheckers = offCheckers.Where(checker => !checker.CurrentOnState && checker.BeforeOnState).ToList();
					// All alerts that went off in this snapshot are confirmed together and named
					// in one message, in _checkers order.
					if (offCheckers.Count > 0)
					{
						offCheckers.ForEach(checker => checker.ConfirmStateChange());
						TriggerTts(new TtsAlertOffBean(offCheckers.Select(checker => checker.Type).ToArray(), now));
						return;
					}

					// わるいよシリーズ
					if (onCheckers.Count == 0 &&
					    now.Subtract(_lastTriggeredTime) >= GoodTimeThreshold &&
						_abnormalState)
					{
						// わるくない
						_abnormalState = false;
						// Raised once when no alert is on, at least 30 s have passed since the
						// last message, and an alert was announced since the last good briefing or
						// Reset.
						TriggerTts(new TtsAlertGoodBriefing(now));
						return;
					}

					// Repeats while any alert stays on and lists all of them. For example, a shock
					// alert announced at 0 s is listed again at the first snapshot at or after 14
					// s, if nothing else was said in between.
					if (onCheckers.Count > 0 &&
					    now.Subtract(_lastTriggeredTime) >= BadTimeThreshold)
					{
						TriggerTts(new TtsAlertBadBriefing(onCheckers.Select(checker => checker.Type).ToArray(), now));
						return;
					}

					break;
				default:
					// Resetting here also re-reads preferences, so changed sensitivity settings
					// apply from the next State 2 snapshot.
					Reset();
					break;
			}
		}

		/// <summary>
		/// Rebuilds each checker's on/off pair from preferences, or from the disabled config when
		/// that alert is off. The off threshold sits inside the on threshold, so a value must move
		/// back past it before the alert clears: cadence +5, shock, step width and vertical
		/// oscillation ×0.9, head angle ×0.75, symmetry ×0.8.
		/// </summary>
		public void ApplySensitivitySetting()
		{
			// Cadence
			{
				var configs = PreferencesHelper.CadenceAlertEnabled ? PreferencesHelper.CadenceConfig : DisabledCadenceAlertConfig;
				// For example, 160 turns the alert on below 160 and clears it only at 165 or more.
				// With the disabled cadence config, the alert turns on only for readings below
				// -100000.
				_cadenceChecker.SetThresholdChecker(new UnderThresholdChecker(configs.UpperValue), new UnderThresholdChecker(configs.UpperValue + 5));
			}

			// Shock
			{
				var configs = PreferencesHelper.ShockAlertEnabled ? PreferencesHelper.ShockConfig : DisabledAlertConfig;
				// For example, 110 turns the alert on above 110 and clears it at 99 or less.
				_shockChecker.SetThresholdChecker(new OverThresholdChecker(configs.UpperValue), new OverThresholdChecker(configs.UpperValue * 0.9));
			}

			// HeadAngle
			{
				var configs = PreferencesHelper.HeadAngleAlertEnabled ? PreferencesHelper.HeadAngleConfig : DisabledAlertConfig;
				// For example, a ±25 setting turns the alert on outside ±25 and clears it once the
				// value is back within ±18.75.
				_headAngleChecker.SetThresholdChecker(new ExceptThresholdChecker(configs.LowerValue, configs.UpperValue), new ExceptThresholdChecker(configs.LowerValue * 0.75, configs.UpperValue * 0.75));
			}

			// StepWidth
			{
				var configs = PreferencesHelper.StepWidthAlertEnabled ? PreferencesHelper.StepWidthConfig : DisabledAlertConfig;
				_stepWidthChecker.SetThresholdChecker(new OverThresholdChecker(configs.UpperValue), new OverThresholdChecker(configs.UpperValue * 0.9));
			}

			// Vertical Oscillation
			{
				var configs = PreferencesHelper.VerticalOscillationAlertEnabled ? PreferencesHelper.VerticalOscillationConfig : DisabledAlertConfig;
				_verticalOscillationChecker.SetThresholdChecker(new OverThresholdChecker(configs.UpperValue), new OverThresholdChecker(configs.UpperValue * 0.9));
			}

			// Symmetry
			{
				var configs = PreferencesHelper.SymmetryAlertEnabled ? PreferencesHelper.SymmetryConfig : DisabledAlertConfig;
				_symmetryChecker.SetThresholdChecker(new ExceptThresholdChecker(configs.LowerValue, configs.UpperValue), new ExceptThresholdChecker(configs.LowerValue * 0.8, configs.UpperValue * 0.8));
			}

			// Pace
			{
				double lower = PreferencesHelper.SlowestPaceAlertEnabled ? PreferencesHelper.SlowestPaceAlertValue : -100000;
				double upper = PreferencesHelper.FastestPaceAlertEnabled ? PreferencesHelper.FastestPaceAlertValue : 100000;
				// The offset is 10% of the distance between the enabled bounds, with a disabled
				// bound counted as 0. For example, slowest 2.0 and fastest 5.0 give 0.3 and an off
				// band of 2.3 to 4.7, while fastest 5.0 alone gives 0.5.
				var offset = Math.Abs(((PreferencesHelper.FastestPaceAlertEnabled ? upper : 0) - (PreferencesHelper.SlowestPaceAlertEnabled ? lower : 0)) * 0.1);
				_paceChecker.SetThresholdChecker(new ExceptThresholdChecker(lower, upper), new ExceptThresholdChecker(lower + offset, upper - offset));
			}
		}

		/// <summary>
		/// Clears every window and state, the alert-seen flag and the message timer, then reapplies
		/// preferences. It is called from the constructor and for every snapshot whose State is not
		/// 2.
		/// </summary>
		public void Reset()
		{
			_cadenceChecker.Reset();
			_shockChecker.Reset();
			_headAngleChecker.Reset();
			_stepWidthChecker.Reset();
			_verticalOscillationChecker.Reset();
			_symmetryChecker.Reset();
			_paceChecker.Reset();

			_abnormalState = false;
			_lastTriggeredTime = DateTime.UtcNow;

			ApplySensitivitySetting();
		}

		/// <summary>
		/// The timestamp is taken after the handlers run, so a slow handler pushes the briefing
		/// timers back.
		/// </summary>
		private void TriggerTts(TtsBean bean)
		{
			TtsEvent?.Invoke(this, bean);
			_lastTriggeredTime = DateTime.UtcNow;
		}

		#region IDisposable Support

		public void Dispose()
		{
			// Drops every subscriber so the manager no longer holds references to their handlers.
			TtsEvent = null;
		}

		#endregion
	}
}
