/*
 * Stores one sample of running metrics in a Realm database, linked to a RunningRecord. Each stored
 * property checks IsManaged. Before the object is added to a realm, reads and writes go to a
 * private backing field and raise PropertyChanged. Afterwards they go through the Realm accessors,
 * keyed by the property name. Save fills the object from a TempRunningMetric and sets the link.
 * The nested RealmHelper lets Realm build instances, push the backing-field values into storage
 * when the object is added, and read Index as the primary key.
 */
using Valvadex.Support.Extensions;
using Realms;
using Realms.Weaving;
using System;
using System.Diagnostics;
using System.Reflection;

namespace Valvadex.Core.Models.Domains
{
	/// <summary>
	/// Woven names the nested RealmHelper as the helper Realm uses for this type, so any new
	/// persisted property also has to be added to its CopyToRealm list.
	/// </summary>
	[Preserve(AllMembers = true)]
	[Woven(typeof(RealmHelper))]
	public class RunningMetric : RealmObject, IReflectableType
	{
		#region Field
		/// <summary>
		/// Five distinct integer codes, 0 through 4, are exposed as plain int constants, not an
		/// enum, so any int can still be stored where they are used.
		/// </summary>
		public const int TypeNone = 0;
		public const int TypeWalk = 1;
		public const int TypeRun = 2;
		public const int TypePause = 3;
		public const int TypeResume = 4;

		/// <summary>
		/// The backing fields below hold values only while the object is unmanaged; once it is
		/// managed, the property getters ignore them and read from the realm. DebuggerBrowsable
		/// Never hides them, so the debugger shows the properties instead.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private long index;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? state;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool? isVirtual;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private long? registeredTime;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private long? totalTime;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private long? activityTime;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private long? runningTime;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private long? recordingTime;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? stepCount;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private float? cadence;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private float? stepLength;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private float? forwardStance;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private float? forwardFlight;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private float? overStride;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private float? stepWidth;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private float? stepAngle;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private float? headAngle;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private float? verticalOscillation;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private float? verticalOscillationLeft;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private float? verticalOscillationRight;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private float? verticalOscillationStance;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private float? verticalOscillationFlight;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private float? contactTime;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private float? contactTimeLeft;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private float? contactTimeRight;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private float? flightTime;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private float? flightTimeLeft;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private float? flightTimeRight;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private float? contactFlightRatio;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private float? contactFlightRatioLeft;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private float? contactFlightRatioRight;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private float? maxLoad;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private float? maxLoadLeft;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private float? maxLoadRight;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private float? impact;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private float? balance;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private float? stability;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private float? stabilityLeft;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private float? stabilityRight;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private float? legStiffness;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? heartRate;

		/// <summary>
		/// Holds the linked record only while unmanaged. CopyToRealm adds this object to the realm
		/// first and only then assigns the link.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private RunningRecord runningRecord;
		#endregion

		#region Property
		/// <summary>
		/// Index is the primary key, and it is the value TryGetPrimaryKeyValue reports. Neither
		/// Save nor CopyToRealm sets it, so callers must assign it themselves before adding the
		/// object.
		/// </summary>
		[PrimaryKey]
		[Preserve]
		[WovenProperty]
		public long Index
		{
			// The Realm accessor returns a RealmInteger wrapper, and the cast to long unwraps it.
			// An unmanaged object that never had Index assigned returns 0 from its field.
			get => this.IsManaged ? (long)this.GetRealmIntegerValue<long>(nameof(Index)) : this.index;
			set
			{
				if (this.IsManaged)
				{
					// Index is the key column, so it goes through the unique-setting accessor
					// rather than the plain integer setter that the other integer properties use.
					this.SetRealmIntegerValueUnique<long>(nameof(Index), value);
				}
				else
				{
					// Only the unmanaged branch raises PropertyChanged here. Binding code watching
					// an unmanaged instance therefore depends on this call.
					this.index = value;
					this.RaisePropertyChanged(nameof(Index));
				}
			}
		}

		/// <summary>
		/// State, IsVirtual and RegisteredTime carry Required despite their nullable types. Callers
		/// should supply non-null values for these three, and Save copies them straight from the
		/// temp metric with no null check.
		/// </summary>
		[Required]
		[Preserve]
		[WovenProperty]
		public int? State
		{
			// The nullable integer accessor keeps null distinct from 0, so an unset State stays
			// null rather than becoming TypeNone.
			get => this.IsManaged ? (int?)this.GetNullableRealmIntegerValue<int>(nameof(State)) : this.state;
			set
			{
				if (this.IsManaged)
				{
					this.SetNullableRealmIntegerValue<int>(nameof(State), value);
				}
				else
				{
					this.state = value;
					this.RaisePropertyChanged(nameof(State));
				}
			}
		}

		[Required]
		[Preserve]
		[WovenProperty]
		public bool? IsVirtual
		{
			// Same split as the integer properties, but through the nullable boolean accessor; an
			// unmanaged default is null, not false.
			get => this.IsManaged ? this.GetNullableBooleanValue(nameof(IsVirtual)) : this.isVirtual;
			set
			{
				if (this.IsManaged)
				{
					this.SetNullableBooleanValue(nameof(IsVirtual), value);
				}
				else
				{
					this.isVirtual = value;
					this.RaisePropertyChanged(nameof(IsVirtual));
				}
			}
		}

		/// <summary>
		/// RegisteredTime unit ms
		/// </summary>
		[Required]
		[Preserve]
		[WovenProperty]
		public long? RegisteredTime
		{
			// Time values are long milliseconds. For example, 90 s is stored as 90000, and Save
			// copies the value as it stands without ToVaild.
			get => this.IsManaged ? (long?)this.GetNullableRealmIntegerValue<long>(nameof(RegisteredTime)) : this.registeredTime;
			set
			{
				if (this.IsManaged)
				{
					this.SetNullableRealmIntegerValue<long>(nameof(RegisteredTime), value);
				}
				else
				{
					this.registeredTime = value;
					this.RaisePropertyChanged(nameof(RegisteredTime));
				}
			}
		}

		/// <summary>
		/// TotalTime unit ms
		/// </summary>
		[Preserve]
		[WovenProperty]
		public long? TotalTime
		{
			// TotalTime has no Required attribute, so null round-trips through both the field and
			// the realm.
			get => this.IsManaged ? (long?)this.GetNullableRealmIntegerValue<long>(nameof(TotalTime)) : this.totalTime;
			set
			{
				if (this.IsManaged)
				{
					this.SetNullableRealmIntegerValue<long>(nameof(TotalTime), value);
				}
				else
				{
					this.totalTime = value;
					this.RaisePropertyChanged(nameof(TotalTime));
				}
			}
		}

		/// <summary>
		/// ActivityTime unit ms
		/// </summary>
		[Preserve]
		[WovenProperty]
		public long? ActivityTime
		{
			get => this.IsManaged ? (long?)this.GetNullableRealmIntegerValue<long>(nameof(ActivityTime)) : this.activityTime;
			set
			{
				if (this.IsManaged)
				{
					this.SetNullableRealmIntegerValue<long>(nameof(ActivityTime), value);
				}
				else
				{
					this.activityTime = value;
					this.RaisePropertyChanged(nameof(ActivityTime));
				}
			}
		}

		/// <summary>
		/// RunningTime unit ms
		/// </summary>
		[Preserve]
		[WovenProperty]
		public long? RunningTime
		{
			get => this.IsManaged ? (long?)this.GetNullableRealmIntegerValue<long>(nameof(RunningTime)) : this.runningTime;
			set
			{
				if (this.IsManaged)
				{
					this.SetNullableRealmIntegerValue<long>(nameof(RunningTime), value);
				}
				else
				{
					this.runningTime = value;
					this.RaisePropertyChanged(nameof(RunningTime));
				}
			}
		}

		/// <summary>
		/// RecordingTime unit ms
		/// </summary>
		[Preserve]
		[WovenProperty]
		public long? RecordingTime
		{
			get => this.IsManaged ? (long?)this.GetNullableRealmIntegerValue<long>(nameof(RecordingTime)) : this.recordingTime;
			set
			{
				if (this.IsManaged)
				{
					this.SetNullableRealmIntegerValue<long>(nameof(RecordingTime), value);
				}
				else
				{
					this.recordingTime = value;
					this.RaisePropertyChanged(nameof(RecordingTime));
				}
			}
		}

		/// <summary>
		/// Number of steps
		/// </summary>
		[Preserve]
		[WovenProperty]
		public int? StepCount
		{
			// StepCount is an int, so a count of 180 is stored exactly; unlike the float metrics,
			// it bypasses ToVaild in Save.
			get => this.IsManaged ? (int?)this.GetNullableRealmIntegerValue<int>(nameof(StepCount)) : this.stepCount;
			set
			{
				if (this.IsManaged)
				{
					this.SetNullableRealmIntegerValue<int>(nameof(StepCount), value);
				}
				else
				{
					this.stepCount = value;
					this.RaisePropertyChanged(nameof(StepCount));
				}
			}
		}
		/// <summary>
		/// Step Frequency (steps/min ,spm)
		/// </summary>
		[Preserve]
		[WovenProperty]
		public float? Cadence
		{
			// Float metrics use the nullable single accessor, so a missing reading stays null
			// instead of collapsing to 0.
			get => this.IsManaged ? this.GetNullableSingleValue(nameof(Cadence)) : this.cadence;
			set
			{
				if (this.IsManaged)
				{
					this.SetNullableSingleValue(nameof(Cadence), value);
				}
				else
				{
					this.cadence = value;
					this.RaisePropertyChanged(nameof(Cadence));
				}
			}
		}

		/// <summary>
		/// Step Length (cm)
		/// </summary>
		[Preserve]
		[WovenProperty]
		public float? StepLength
		{
			get => this.IsManaged ? this.GetNullableSingleValue(nameof(StepLength)) : this.stepLength;
			set
			{
				if (this.IsManaged)
				{
					this.SetNullableSingleValue(nameof(StepLength), value);
				}
				else
				{
					this.stepLength = value;
					this.RaisePropertyChanged(nameof(StepLength));
				}
			}
		}
		/// <summary>
		/// Heel Contact Distance (cm)
		/// </summary>
		[Preserve]
		[WovenProperty]
		public float? ForwardStance
		{
			// Each float property from here down follows the same pattern as Cadence; only the
			// name passed to the accessor and the backing field differ, and the two must match.
			get => this.IsManaged ? this.GetNullableSingleValue(nameof(ForwardStance)) : this.forwardStance;
			set
			{
				if (this.IsManaged)
				{
					this.SetNullableSingleValue(nameof(ForwardStance), value);
				}
				else
				{
					this.forwardStance = value;
					this.RaisePropertyChanged(nameof(ForwardStance));
				}
			}
		}
		/// <summary>
		/// Heel Toe Swing Distance (cm)
		/// </summary>
		[Preserve]
		[WovenProperty]
		public float? ForwardFlight
		{
			get => this.IsManaged ? this.GetNullableSingleValue(nameof(ForwardFlight)) : this.forwardFlight;
			set
			{
				if (this.IsManaged)
				{
					this.SetNullableSingleValue(nameof(ForwardFlight), value);
				}
				else
				{
					this.forwardFlight = value;
					this.RaisePropertyChanged(nameof(ForwardFlight));
				}
			}
		}
		/// <summary>
		/// Heel Inflection Point to Support Foot Vertical Distance (cm)
		/// </summary>
		[Preserve]
		[WovenProperty]
		public float? OverStride
		{
			get => this.IsManaged ? this.GetNullableSingleValue(nameof(OverStride)) : this.overStride;
			set
			{
				if (this.IsManaged)
				{
					this.SetNullableSingleValue(nameof(OverStride), value);
				}
				else
				{
					this.overStride = value;
					this.RaisePropertyChanged(nameof(OverStride));
				}
			}
		}
		/// <summary>
		/// Foot Gap (cm)
		/// </summary>
		[Preserve]
		[WovenProperty]
		public float? StepWidth
		{
			get => this.IsManaged ? this.GetNullableSingleValue(nameof(StepWidth)) : this.stepWidth;
			set
			{
				if (this.IsManaged)
				{
					this.SetNullableSingleValue(nameof(StepWidth), value);
				}
				else
				{
					this.stepWidth = value;
					this.RaisePropertyChanged(nameof(StepWidth));
				}
			}
		}
		/// <summary>
		/// stepAngle (deg)
		/// </summary>
		[Preserve]
		[WovenProperty]
		public float? StepAngle
		{
			get => this.IsManaged ? this.GetNullableSingleValue(nameof(StepAngle)) : this.stepAngle;
			set
			{
				if (this.IsManaged)
				{
					this.SetNullableSingleValue(nameof(StepAngle), value);
				}
				else
				{
					this.stepAngle = value;
					this.RaisePropertyChanged(nameof(StepAngle));
				}
			}
		}
		/// <summary>
		/// headAngle (deg)
		/// </summary>
		[Preserve]
		[WovenProperty]
		public float? HeadAngle
		{
			get => this.IsManaged ? this.GetNullableSingleValue(nameof(HeadAngle)) : this.headAngle;
			set
			{
				if (this.IsManaged)
				{
					this.SetNullableSingleValue(nameof(HeadAngle), value);
				}
				else
				{
					this.headAngle = value;
					this.RaisePropertyChanged(nameof(HeadAngle));
				}
			}
		}
		/// <summary>
		/// Vertical Oscillation (cm)
		/// </summary>
		[Preserve]
		[WovenProperty]
		public float? VerticalOscillation
		{
			// The overall, left, right, stance and flight variants are stored as independent
			// columns; nothing here computes one from another.
			get => this.IsManaged ? this.GetNullableSingleValue(nameof(VerticalOscillation)) : this.verticalOscillation;
			set
			{
				if (this.IsManaged)
				{
					this.SetNullableSingleValue(nameof(VerticalOscillation), value);
				}
				else
				{
					this.verticalOscillation = value;
					this.RaisePropertyChanged(nameof(VerticalOscillation));
				}
			}
		}
		/// <summary>
		/// VerticalOscillation Left (cm)
		/// </summary>
		[Preserve]
		[WovenProperty]
		public float? VerticalOscillationLeft
		{
			get => this.IsManaged ? this.GetNullableSingleValue(nameof(VerticalOscillationLeft)) : this.verticalOscillationLeft;
			set
			{
				if (this.IsManaged)
				{
					this.SetNullableSingleValue(nameof(VerticalOscillationLeft), value);
				}
				else
				{
					this.verticalOscillationLeft = value;
					this.RaisePropertyChanged(nameof(VerticalOscillationLeft));
				}
			}
		}
		/// <summary>
		/// VerticalOscillation Right (cm)
		/// </summary>
		[Preserve]
		[WovenProperty]
		public float? VerticalOscillationRight
		{
			get => this.IsManaged ? this.GetNullableSingleValue(nameof(VerticalOscillationRight)) : this.verticalOscillationRight;
			set
			{
				if (this.IsManaged)
				{
					this.SetNullableSingleValue(nameof(VerticalOscillationRight), value);
				}
				else
				{
					this.verticalOscillationRight = value;
					this.RaisePropertyChanged(nameof(VerticalOscillationRight));
				}
			}
		}
		/// <summary>
		/// VerticalOscillation Stance (cm)
		/// </summary>
		[Preserve]
		[WovenProperty]
		public float? VerticalOscillationStance
		{
			get => this.IsManaged ? this.GetNullableSingleValue(nameof(VerticalOscillationStance)) : this.verticalOscillationStance;
			set
			{
				if (this.IsManaged)
				{
					this.SetNullableSingleValue(nameof(VerticalOscillationStance), value);
				}
				else
				{
					this.verticalOscillationStance = value;
					this.RaisePropertyChanged(nameof(VerticalOscillationStance));
				}
			}
		}
		/// <summary>
		/// VerticalOscillation Flight (cm)
		/// </summary>
		[Preserve]
		[WovenProperty]
		public float? VerticalOscillationFlight
		{
			get => this.IsManaged ? this.GetNullableSingleValue(nameof(VerticalOscillationFlight)) : this.verticalOscillationFlight;
			set
			{
				if (this.IsManaged)
				{
					this.SetNullableSingleValue(nameof(VerticalOscillationFlight), value);
				}
				else
				{
					this.verticalOscillationFlight = value;
					this.RaisePropertyChanged(nameof(VerticalOscillationFlight));
				}
			}
		}
		///<summary>
		///Contact Time (ms)
		///</summary>
		[Preserve]
		[WovenProperty]
		public float? ContactTime
		{
			// Contact and flight times are floats, unlike the long time values above, so
			// fractional milliseconds such as 245.5 are kept.
			get => this.IsManaged ? this.GetNullableSingleValue(nameof(ContactTime)) : this.contactTime;
			set
			{
				if (this.IsManaged)
				{
					this.SetNullableSingleValue(nameof(ContactTime), value);
				}
				else
				{
					this.contactTime = value;
					this.RaisePropertyChanged(nameof(ContactTime));
				}
			}
		}
		///<summary>
		///Contact Time Left (ms)
		///</summary>
		[Preserve]
		[WovenProperty]
		public float? ContactTimeLeft
		{
			get => this.IsManaged ? this.GetNullableSingleValue(nameof(ContactTimeLeft)) : this.contactTimeLeft;
			set
			{
				if (this.IsManaged)
				{
					this.SetNullableSingleValue(nameof(ContactTimeLeft), value);
				}
				else
				{
					this.contactTimeLeft = value;
					this.RaisePropertyChanged(nameof(ContactTimeLeft));
				}
			}
		}
		///<summary>
		///Contact Time Right (ms)
		///</summary>
		[Preserve]
		[WovenProperty]
		public float? ContactTimeRight
		{
			get => this.IsManaged ? this.GetNullableSingleValue(nameof(ContactTimeRight)) : this.contactTimeRight;
			set
			{
				if (this.IsManaged)
				{
					this.SetNullableSingleValue(nameof(ContactTimeRight), value);
				}
				else
				{
					this.contactTimeRight = value;
					this.RaisePropertyChanged(nameof(ContactTimeRight));
				}
			}
		}
		///<summary>
		///Ground lift time (ms)
		///</summary>
		[Preserve]
		[WovenProperty]
		public float? FlightTime
		{
			get => this.IsManaged ? this.GetNullableSingleValue(nameof(FlightTime)) : this.flightTime;
			set
			{
				if (this.IsManaged)
				{
					this.SetNullableSingleValue(nameof(FlightTime), value);
				}
				else
				{
					this.flightTime = value;
					this.RaisePropertyChanged(nameof(FlightTime));
				}
			}
		}
		///<summary>
		///Ground lift time Left (ms)
		///</summary>
		[Preserve]
		[WovenProperty]
		public float? FlightTimeLeft
		{
			get => this.IsManaged ? this.GetNullableSingleValue(nameof(FlightTimeLeft)) : this.flightTimeLeft;
			set
			{
				if (this.IsManaged)
				{
					this.SetNullableSingleValue(nameof(FlightTimeLeft), value);
				}
				else
				{
					this.flightTimeLeft = value;
					this.RaisePropertyChanged(nameof(FlightTimeLeft));
				}
			}
		}
		///<summary>
		///Ground lift time Right (ms)
		///</summary>
		[Preserve]
		[WovenProperty]
		public float? FlightTimeRight
		{
			get => this.IsManaged ? this.GetNullableSingleValue(nameof(FlightTimeRight)) : this.flightTimeRight;
			set
			{
				if (this.IsManaged)
				{
					this.SetNullableSingleValue(nameof(FlightTimeRight), value);
				}
				else
				{
					this.flightTimeRight = value;
					this.RaisePropertyChanged(nameof(FlightTimeRight));
				}
			}
		}
		///<summary>
		///Flight contact ratio
		///</summary>
		[Preserve]
		[WovenProperty]
		public float? ContactFlightRatio
		{
			// Ratio, left and right values are separate stored numbers; none of the properties
			// derive one from the others.
			get => this.IsManaged ? this.GetNullableSingleValue(nameof(ContactFlightRatio)) : this.contactFlightRatio;
			set
			{
				if (this.IsManaged)
				{
					this.SetNullableSingleValue(nameof(ContactFlightRatio), value);
				}
				else
				{
					this.contactFlightRatio = value;
					this.RaisePropertyChanged(nameof(ContactFlightRatio));
				}
			}
		}
		///<summary>
		///ContactFlightRatio Left (%)
		///</summary>
		[Preserve]
		[WovenProperty]
		public float? ContactFlightRatioLeft
		{
			get => this.IsManaged ? this.GetNullableSingleValue(nameof(ContactFlightRatioLeft)) : this.contactFlightRatioLeft;
			set
			{
				if (this.IsManaged)
				{
					this.SetNullableSingleValue(nameof(ContactFlightRatioLeft), value);
				}
				else
				{
					this.contactFlightRatioLeft = value;
					this.RaisePropertyChanged(nameof(ContactFlightRatioLeft));
				}
			}
		}

		///<summary>
		///ContactFlightRatio Right (%)
		///</summary>
		[Preserve]
		[WovenProperty]
		public float? ContactFlightRatioRight
		{
			get => this.IsManaged ? this.GetNullableSingleValue(nameof(ContactFlightRatioRight)) : this.contactFlightRatioRight;
			set
			{
				if (this.IsManaged)
				{
					this.SetNullableSingleValue(nameof(ContactFlightRatioRight), value);
				}
				else
				{
					this.contactFlightRatioRight = value;
					this.RaisePropertyChanged(nameof(ContactFlightRatioRight));
				}
			}
		}

		///<summary>
		///Maximum Buffer (percentage of body weight (%))
		///</summary>
		[Preserve]
		[WovenProperty]
		public float? MaxLoad
		{
			// MaxLoad and its sides are independent columns filled one by one in Save.
			get => this.IsManaged ? this.GetNullableSingleValue(nameof(MaxLoad)) : this.maxLoad;
			set
			{
				if (this.IsManaged)
				{
					this.SetNullableSingleValue(nameof(MaxLoad), value);
				}
				else
				{
					this.maxLoad = value;
					this.RaisePropertyChanged(nameof(MaxLoad));
				}
			}
		}
		///<summary>
		///MaxLoad Left (%)
		///</summary>
		[Preserve]
		[WovenProperty]
		public float? MaxLoadLeft
		{
			get => this.IsManaged ? this.GetNullableSingleValue(nameof(MaxLoadLeft)) : this.maxLoadLeft;
			set
			{
				if (this.IsManaged)
				{
					this.SetNullableSingleValue(nameof(MaxLoadLeft), value);
				}
				else
				{
					this.maxLoadLeft = value;
					this.RaisePropertyChanged(nameof(MaxLoadLeft));
				}
			}
		}

		///<summary>
		///MaxLoad Right (%)
		///</summary>
		[Preserve]
		[WovenProperty]
		public float? MaxLoadRight
		{
			get => this.IsManaged ? this.GetNullableSingleValue(nameof(MaxLoadRight)) : this.maxLoadRight;
			set
			{
				if (this.IsManaged)
				{
					this.SetNullableSingleValue(nameof(MaxLoadRight), value);
				}
				else
				{
					this.maxLoadRight = value;
					this.RaisePropertyChanged(nameof(MaxLoadRight));
				}
			}
		}

		///<summary>
		///Impact (g)
		///</summary>
		[Preserve]
		[WovenProperty]
		public float? Impact
		{
			get => this.IsManaged ? this.GetNullableSingleValue(nameof(Impact)) : this.impact;
			set
			{
				if (this.IsManaged)
				{
					this.SetNullableSingleValue(nameof(Impact), value);
				}
				else
				{
					this.impact = value;
					this.RaisePropertyChanged(nameof(Impact));
				}
			}
		}
		///<summary>
		///Balabce Left (balance %)
		///</summary>
		[Preserve]
		[WovenProperty]
		public float? Balance
		{
			get => this.IsManaged ? this.GetNullableSingleValue(nameof(Balance)) : this.balance;
			set
			{
				if (this.IsManaged)
				{
					this.SetNullableSingleValue(nameof(Balance), value);
				}
				else
				{
					this.balance = value;
					this.RaisePropertyChanged(nameof(Balance));
				}
			}
		}
		///<summary>
		///Stability (end reinforcement kN/m)
		///</summary>
		[Preserve]
		[WovenProperty]
		public float? Stability
		{
			// Stability is written in Save after its left and right values. Each setter touches
			// only its own column, so that order has no effect.
			get => this.IsManaged ? this.GetNullableSingleValue(nameof(Stability)) : this.stability;
			set
			{
				if (this.IsManaged)
				{
					this.SetNullableSingleValue(nameof(Stability), value);
				}
				else
				{
					this.stability = value;
					this.RaisePropertyChanged(nameof(Stability));
				}
			}
		}
		///<summary>
		///StabilityLeft (end reinforcement kN/m)
		///</summary>
		[Preserve]
		[WovenProperty]
		public float? StabilityLeft
		{
			get => this.IsManaged ? this.GetNullableSingleValue(nameof(StabilityLeft)) : this.stabilityLeft;
			set
			{
				if (this.IsManaged)
				{
					this.SetNullableSingleValue(nameof(StabilityLeft), value);
				}
				else
				{
					this.stabilityLeft = value;
					this.RaisePropertyChanged(nameof(StabilityLeft));
				}
			}
		}
		///<summary>
		///StabilityRight (end reinforcement kN/m)
		///</summary>
		[Preserve]
		[WovenProperty]
		public float? StabilityRight
		{
			get => this.IsManaged ? this.GetNullableSingleValue(nameof(StabilityRight)) : this.stabilityRight;
			set
			{
				if (this.IsManaged)
				{
					this.SetNullableSingleValue(nameof(StabilityRight), value);
				}
				else
				{
					this.stabilityRight = value;
					this.RaisePropertyChanged(nameof(StabilityRight));
				}
			}
		}
		///<summary>
		///LegStiffness (kN/m)
		///</summary>
		[Preserve]
		[WovenProperty]
		public float? LegStiffness
		{
			get => this.IsManaged ? this.GetNullableSingleValue(nameof(LegStiffness)) : this.legStiffness;
			set
			{
				if (this.IsManaged)
				{
					this.SetNullableSingleValue(nameof(LegStiffness), value);
				}
				else
				{
					this.legStiffness = value;
					this.RaisePropertyChanged(nameof(LegStiffness));
				}
			}
		}
		/// <summary>
		/// heartrate
		/// </summary>
		[Preserve]
		[WovenProperty]
		public int? HeartRate
		{
			// HeartRate is the second int metric besides StepCount and, like it, is copied in Save
			// without ToVaild.
			get => this.IsManaged ? (int?)this.GetNullableRealmIntegerValue<int>(nameof(HeartRate)) : this.heartRate;
			set
			{
				if (this.IsManaged)
				{
					this.SetNullableRealmIntegerValue<int>(nameof(HeartRate), value);
				}
				else
				{
					this.heartRate = value;
					this.RaisePropertyChanged(nameof(HeartRate));
				}
			}
		}
		
		/// <summary>
		/// Association From RunningRecord
		/// </summary>
		[Preserve]
		[WovenProperty]
		public RunningRecord RunningRecord
		{
			// When managed, the link is read from the realm, so it reflects the stored object
			// rather than the runningRecord field, which may be stale.
			get => this.IsManaged ? this.GetObjectValue<RunningRecord>(nameof(RunningRecord)) : this.runningRecord;
			set
			{
				if (this.IsManaged)
				{
					// The managed branch writes the link by name; the unmanaged branch only keeps
					// the reference until CopyToRealm runs.
					this.SetObjectValue(nameof(RunningRecord), value);
				}
				else
				{
					this.runningRecord = value;
					this.RaisePropertyChanged(nameof(RunningRecord));
				}
			}
		}
		#endregion

		#region Constructer
		/// <summary>
		/// Realm needs this parameterless constructor, because RealmHelper.CreateInstance builds
		/// every instance through it.
		/// </summary>
		[Preserve]
		public RunningMetric() : base()
		{
		}
		#endregion

		#region Method
		/// <summary>
		/// Copies every metric from tempMetric and links runningRecord, then returns this for
		/// chaining. Index is left untouched. On a managed object, each assignment is a Realm
		/// write, so the call has to run inside a write transaction; on an unmanaged one, it only
		/// fills the backing fields.
		/// </summary>
		public RunningMetric Save(TempRunningMetric tempMetric, RunningRecord runningRecord)
		{
			// The first eight values and HeartRate are integer, boolean or long values and are
			// copied as they stand.
			this.State               = tempMetric.State;
			this.IsVirtual           = tempMetric.IsVirtual;
			this.RegisteredTime      = tempMetric.RegisteredTime;
			this.TotalTime           = tempMetric.TotalTime;
			this.ActivityTime        = tempMetric.ActivityTime;
			this.RunningTime         = tempMetric.RunningTime;
			this.RecordingTime       = tempMetric.RecordingTime;
			this.StepCount           = tempMetric.StepCount;
			// Every float metric passes through ToVaild before storage, so the stored value is
			// what ToVaild returns, not the raw temp value.
			this.Cadence             = tempMetric.Cadence.ToVaild();
			this.StepLength          = tempMetric.StepLength.ToVaild();
			this.ForwardStance       = tempMetric.ForwardStance.ToVaild();
			this.ForwardFlight       = tempMetric.ForwardFlight.ToVaild();
			this.OverStride          = tempMetric.OverStride.ToVaild();
			this.StepWidth           = tempMetric.StepWidth.ToVaild();
			this.StepAngle           = tempMetric.StepAngle.ToVaild();
			this.HeadAngle           = tempMetric.HeadAngle.ToVaild();
			this.VerticalOscillation = tempMetric.VerticalOscillation.ToVaild();
			this.VerticalOscillationLeft = tempMetric.VerticalOscillationLeft.ToVaild();
			this.VerticalOscillationRight = tempMetric.VerticalOscillationRight.ToVaild();
			this.VerticalOscillationStance = tempMetric.VerticalOscillationStance.ToVaild();
			this.VerticalOscillationFlight = tempMetric.VerticalOscillationFlight.ToVaild();
			this.ContactTime = tempMetric.ContactTime.ToVaild();
			this.ContactTimeLeft = tempMetric.ContactTimeLeft.ToVaild();
			this.ContactTimeRight = tempMetric.ContactTimeRight.ToVaild();
			this.FlightTime = tempMetric.FlightTime.ToVaild();
			this.FlightTimeLeft = tempMetric.FlightTimeLeft.ToVaild();
			this.FlightTimeRight = tempMetric.FlightTimeRight.ToVaild();
			this.ContactFlightRatio = tempMetric.ContactFlightRatio.ToVaild();
			this.ContactFlightRatioLeft = tempMetric.ContactFlightRatioLeft.ToVaild();
			this.ContactFlightRatioRight = tempMetric.ContactFlightRatioRight.ToVaild();
			this.MaxLoad = tempMetric.MaxLoad.ToVaild();
			this.MaxLoadLeft = tempMetric.MaxLoadLeft.ToVaild();
			this.MaxLoadRight = tempMetric.MaxLoadRight.ToVaild();
			this.Impact = tempMetric.Impact.ToVaild();
			this.Balance = tempMetric.Balance.ToVaild();
			// The side values are assigned before the combined Stability here, unlike the other
			// groups; each setter is independent, so the order changes nothing.
			this.StabilityLeft = tempMetric.StabilityLeft.ToVaild();
			this.StabilityRight = tempMetric.StabilityRight.ToVaild();
			this.Stability = tempMetric.Stability.ToVaild();
			this.LegStiffness = tempMetric.LegStiffness.ToVaild();
			this.HeartRate           = tempMetric.HeartRate;
			// The link is set last, after all scalar values, and the same object is returned so
			// the caller can add or use it directly.
			this.RunningRecord       = runningRecord;
			return this;
		}

		/// <summary>
		/// This implements IReflectableType by handing back whatever TypeInfoHelper builds for this
		/// class.
		/// </summary>
		public TypeInfo GetTypeInfo() => TypeInfoHelper.GetInfo<RunningMetric>();
		#endregion

		/// <summary>
		/// This helper is the one the Woven attribute points Realm to for creating, copying and
		/// keying RunningMetric objects.
		/// </summary>
		private class RealmHelper : IRealmObjectHelper
		{
			[Preserve]
			public RealmHelper()
			{
			}

			/// <summary>
			/// Realm calls this to materialize an object before binding it to stored data, which is
			/// why the class keeps its public empty constructor.
			/// </summary>
			public RealmObject CreateInstance() => new RunningMetric();

			[Preserve]
			public void CopyToRealm(RealmObject instance, bool update, bool skipDefaults)
			{
				var metric = (RunningMetric)instance;
				// Index is absent from this list; its value reaches Realm through
				// TryGetPrimaryKeyValue, and the unique setter is never called here.
				metric.State = metric.state;
				metric.IsVirtual = metric.isVirtual;
				metric.RegisteredTime = metric.registeredTime;
				metric.TotalTime = metric.totalTime;
				metric.ActivityTime = metric.activityTime;
				metric.RunningTime = metric.runningTime;
				metric.RecordingTime = metric.recordingTime;
				metric.StepCount = metric.stepCount;
				metric.Cadence = metric.cadence;
				metric.StepLength = metric.stepLength;
				metric.ForwardStance = metric.forwardStance;
				metric.ForwardFlight = metric.forwardFlight;
				metric.OverStride = metric.overStride;
				metric.StepWidth = metric.stepWidth;
				metric.StepAngle = metric.stepAngle;
				metric.HeadAngle = metric.headAngle;
				metric.VerticalOscillation = metric.verticalOscillation;
				metric.VerticalOscillationLeft = metric.verticalOscillationLeft;
				metric.VerticalOscillationRight = metric.verticalOscillationRight;
				metric.VerticalOscillationStance = metric.verticalOscillationStance;
				metric.VerticalOscillationFlight = metric.verticalOscillationFlight;
				metric.ContactTime = metric.contactTime;
				metric.ContactTimeLeft = metric.contactTimeLeft;
				metric.ContactTimeRight = metric.contactTimeRight;
				metric.FlightTime = metric.flightTime;
				metric.FlightTimeLeft = metric.flightTimeLeft;
				metric.FlightTimeRight = metric.flightTimeRight;
				metric.ContactFlightRatio = metric.contactFlightRatio;
				metric.ContactFlightRatioLeft = metric.contactFlightRatioLeft;
				metric.ContactFlightRatioRight = metric.contactFlightRatioRight;
				metric.MaxLoad = metric.maxLoad;
				metric.MaxLoadLeft = metric.maxLoadLeft;
				metric.MaxLoadRight = metric.maxLoadRight;
				metric.Impact = metric.impact;
				metric.Balance = metric.balance;
				metric.Stability = metric.stability;
				metric.StabilityLeft = metric.stabilityLeft;
				metric.StabilityRight = metric.stabilityRight;
				metric.LegStiffness = metric.legStiffness;
				metric.HeartRate = metric.heartRate;
				// A null link needs nothing added, so the Add is skipped and the assignment below
				// stores an empty link.
				if (metric.runningRecord != null)
				{
					// The linked record is added to the same realm first, and the update flag is
					// passed on. With update true, a record whose key already exists has its
					// stored copy updated instead of causing a conflict.
					metric.Realm.Add(metric.runningRecord, update);
				}
				// This assignment comes after the Add, so the link is written only after the
				// linked record has been passed to Add.
				metric.RunningRecord = metric.runningRecord;
			}

			[Preserve]
			public bool TryGetPrimaryKeyValue(RealmObject instance, out object value)
			{
				// The result is always true, and the value is the boxed Index read through the
				// property, from the realm if managed and from the field if not. Two unmanaged
				// objects that never had Index set both report 0.
				var metric = (RunningMetric)instance;
				value = metric.Index;
				return true;
			}
		}
	}
}
