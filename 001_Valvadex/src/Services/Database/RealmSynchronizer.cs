/*
 * Keeps the running records stored in a local Realm database in step with a remote server, then
 * links uploaded records to Strava and, on iOS, to HealthKit. StartSynchronization is the entry
 * point. It allows only one run at a time, purges unfinished and duplicate local records, and
 * sends each local record's UUID and update time to the server. The server's answer lists what to
 * remove, refresh and download, and those steps run alongside the upload as merged Rx observables.
 * Progress is published through State, which pushes every value into StateSubject, so transient
 * states such as Cancelled or Completed are followed at once by Idle. Every subscription of a run
 * is attached to one CompositeDisposable, which is disposed when the run ends or by Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using Valvadex.Core.Models.Domains;
using Valvadex.Models.Domains;
using Valvadex.Models.HealthKit;
using Valvadex.Services.Database.Enum;
using Valvadex.Services.HealthKit;
using Valvadex.Services.OAuth.Client;
using Valvadex.Services.Permissions;
using Valvadex.Support.Extensions;
using BranoLia;
using BranoLia.Bean.Pair;
using BranoLia.ThirdParty;

using ImTools;
using Realms;
using ReactiveUI;
using Xamarin.Forms;

using ErrorCode = BranoLia.Support.ErrorCode;

namespace Valvadex.Services.Database
{
    public class RealmSynchronizer : IDisposable
    {
        private static readonly TimeSpan HttpTimeOut = TimeSpan.FromSeconds(15);
        /// <summary>
        /// Applied through a CancellationTokenSource to the sync-list request, each record fetch
        /// and each record upload made through http.
        /// </summary>
        private static readonly TimeSpan HttpTimeOutLong = TimeSpan.FromSeconds(30);
        private readonly IHealthKitService _healthKitService;
        private readonly IHealthKitPermission _healthKitPermission;
        /// <summary>
        /// Shared client for the server calls in this class. Its IsOnNetwork check decides whether
        /// a run starts at all.
        /// </summary>
        private readonly HttpManager http;
        private SyncState _state;

        /// <summary>
        /// Receives every assignment to State, including back-to-back pairs such as Cancelled then
        /// Idle. Subscribers that want the outcome of a run must watch this stream rather than read
        /// State afterwards, because State has usually returned to Idle by then.
        /// </summary>
        public readonly Subject<SyncState> StateSubject;
        /// <summary>
        /// Holds the subscriptions of the current run. It is replaced atomically in
        /// StartSynchronization and disposed by Dispose.
        /// </summary>
        private CompositeDisposable _disposeWith;
        /// <summary>
        /// Set to 1 while a run is active and 0 otherwise. It is changed only through Interlocked,
        /// so two concurrent callers cannot both start a run.
        /// </summary>
        private int _syncing;
        public SyncState State
        {
            get => _state;
            protected set
            {
                _state = value;
                ((SubjectBase<SyncState>) StateSubject)?.OnNext(value);
            }
        }

        public RealmSynchronizer(IHealthKitService healthKitService, IHealthKitPermission healthKitPermission)
        {
            _healthKitService = healthKitService;
            _healthKitPermission = healthKitPermission;
            http = new HttpManager();
            StateSubject = new Subject<SyncState>();
            // StateSubject is assigned first because the State setter publishes to it. A plain
            // Subject does not replay, so this initial Idle reaches no subscriber.
            State = SyncState.Idle;
        }

        /// <summary>
        /// Disposing the subject ends it without sending OnCompleted, so subscribers get no
        /// completion signal. Disposing _disposeWith tears down the subscriptions of any run in
        /// progress.
        /// </summary>
        public void Dispose()
        {
            ((SubjectBase<SyncState>) StateSubject)?.Dispose();
            _disposeWith?.Dispose();
        }

        /// <summary>
        /// Reports a failed or aborted step by publishing Cancelled and then Idle. It neither
        /// rethrows nor disposes anything, so each caller decides whether its pipeline continues.
        /// It can run several times in one run, once per failed record, so subscribers may see
        /// several Cancelled/Idle pairs before a final Completed/Idle.
        /// </summary>
        private void HandleException(CompositeDisposable disposable, Exception exception)
        {
            State = SyncState.Cancelled;
            State = SyncState.Idle;
        }

        /// <summary>
        /// Runs one full sync and returns once it has finished or failed. A call made while another
        /// run is active returns immediately and does not wait for that run.
        /// </summary>
        public async Task StartSynchronization()
        {
            // CompareExchange moves _syncing from 0 to 1 only if it was 0. If another run holds
            // the flag, it returns 1 and this call exits without touching State.
            if (Interlocked.CompareExchange(ref _syncing, 1, 0) != 0) return;
            State = SyncState.Synchronizing;
            // Synchronizing has already been published at this point. When offline, the call
            // publishes Cancelled and Idle and releases the guard so that a later call can retry.
            if(!http.IsOnNetwork())
            {
                State = SyncState.Cancelled;
                State = SyncState.Idle;
                Interlocked.Exchange(ref _syncing, 0);
                return;
            }

            var disposeWith = new CompositeDisposable();
            // The exchange stores this run's container where Dispose can reach it and disposes
            // whatever container an earlier run left behind.
            Interlocked.Exchange(ref _disposeWith, disposeWith)?.Dispose();
            // Settled by the pipeline's error or completion callback. Awaiting it below keeps this
            // method from returning while Rx work is still running.
            var tcs = new TaskCompletionSource<bool>();
            try
            {
                // Purging first matters for GetBeanRunningSync, whose ToDictionary keyed by UUID
                // throws on a repeated UUID. For example, with two records sharing a UUID, one is
                // deleted here and a single key remains. A false result does not stop the run.
                var cleanUpResult = await CleanUpRealm();

                // The outer observable emits a single sync bean. Select turns it into an inner
                // observable that merges four tasks (delete, update, download-new and upload) so
                // they run concurrently on the task pool, and Concat subscribes to that inner
                // observable. The pipeline completes only after all four tasks finish.
                var targetMapSub = Observable
                    .FromAsync(async () => await GetBeanRunningSync(disposeWith), RxApp.TaskpoolScheduler)
                    .Select(
                        bean =>
                            Observable
                                .FromAsync(async () =>
                                {
                                    // When the sync request fails, GetBeanRunningSync returns an
                                    // empty bean whose lists are null. The delete and both
                                    // download steps then return at once, while the upload still
                                    // runs.
                                    await DeleteRecords(bean?.RemoveList);
                                }, RxApp.TaskpoolScheduler)
                                .Merge(
                                    Observable.FromAsync(async () =>
                                    {
                                        await DownloadToUpdate(bean?.UpdateList?.ToList(), disposeWith);
                                    }, RxApp.TaskpoolScheduler)
                                    .Merge(
                                        Observable
                                            .FromAsync(async () =>
                                            {
                                                await DownloadToAdd(bean?.DownloadList?.ToList(), disposeWith);
                                            }, RxApp.TaskpoolScheduler))
                                    .Merge(
                                        Observable.FromAsync(async () =>
                                        {
                                            // The upload runs alongside the downloads, not after
                                            // them.
                                            await StartUpload(disposeWith);
                                        }, RxApp.TaskpoolScheduler)))
                    )
                    .Concat()
                    .Subscribe(async (unit) =>
                    {},
                        exception =>
                        {
                            // Either callback settles tcs. TrySetResult makes a second settlement
                            // harmless.
                            HandleException(disposeWith, exception);
                            tcs.TrySetResult(false);
                        }, () =>
                        {
                            // Completed is published even when single records failed, because
                            // those failures are handled inside each step and never reach this
                            // pipeline's error path.
                            State = SyncState.Completed;
                            State = SyncState.Idle;
                            tcs.TrySetResult(true);
                        })
                    .DisposeWith(disposeWith);
            }
            catch (Exception e)
            {
                // Catches failures thrown while awaiting CleanUpRealm or building the pipeline.
                // Errors raised inside the observable arrive through the onError callback instead.
                HandleException(disposeWith, e);
                tcs.TrySetResult(false);
            }

            // Waits for the pipeline to settle. The success or failure has already been published
            // through State.
            var result = await tcs.Task;

            try
            {
                // A second purge removes records that DownloadToAdd stored with Loaded false but
                // never finished, for example because the full-record request timed out.
                await CleanUpRealm();
                return;
            }
            catch (Exception e)
            {
                return;
            }
            finally
            {
                // Runs on either return path of this try. It releases the run's subscriptions and
                // resets the guard to 0 so the next call can start.
                disposeWith?.Dispose();
                Interlocked.Exchange(ref _syncing, 0);
            }
        }

        /// <summary>
        /// Returns true when at least one UserStrava object is stored. StartUpload uses this to
        /// decide whether to upload to Strava.
        /// </summary>
        private async Task<bool> IsConnectedStrava()
        {
            using (var realm = await Realm.GetInstanceAsync())
            {
                return realm.All<Valvadex.Models.Domains.OAuth.UserStrava>().Any();
            }
        }

        /// <summary>
        /// Within one write transaction, deletes every record not marked Loaded and the first
        /// record of each group sharing a UUID, together with their locations and metrics. If any
        /// step throws, it rolls back all of these deletions and returns false.
        /// </summary>
        private async Task<bool> CleanUpRealm()
        {
            using (var realm = await Realm.GetInstanceAsync())
            using (var transaction = realm.BeginWrite())
            {
                try
                {
                    // In this class, Loaded false is set only by the first phase of DownloadToAdd,
                    // before the full record has been fetched.
                    var notLoadedRecords = realm
                        .All<RunningRecord>()
                        .Where(record => record.Loaded == false);
                    foreach (var removingRecord in notLoadedRecords)
                    {
                        // Locations and metrics are removed explicitly before their record, so
                        // they are not left behind after the parent record is gone.
                        realm.RemoveRange(removingRecord.Locations);
                        realm.RemoveRange(removingRecord.Metrics);
                        realm.Remove(removingRecord);
                    }

                    // GroupBy runs in memory after ToList. Building a Guid requires every record
                    // to have 16 UUID bytes; a null value throws ArgumentNullException and rolls
                    // back the whole cleanup.
                    var duplicatedRecords = realm
                        .All<RunningRecord>()
                        .ToList()
                        .GroupBy(record => new Guid(record.UuidBytes))
                        .Where(x => x.Count() > 1)
                        .Select(x => x.First());
                    foreach (var removingRecord in duplicatedRecords)
                    {
                        realm.RemoveRange(removingRecord.Locations);
                        realm.RemoveRange(removingRecord.Metrics);
                        realm.Remove(removingRecord);
                    }

                    transaction.Commit();
                    return true;
                }
                catch (Exception e)
                {
                    transaction.Rollback();
                    return false;
                }
            }
        }

        /// <summary>
        /// Builds a map from UUID string to UpdatedTime for every finished, uploaded and loaded
        /// record and sends it to the server. The reply carries the UUID lists for removal, update
        /// and download used by the next steps.
        /// </summary>
        private async Task<BranoLia.Bean.Response.BeanRunningSync> GetBeanRunningSync(
            CompositeDisposable disposeWith)
        {
            try
            {
                using (var realm = await Realm.GetInstanceAsync())
                using (var cts = new CancellationTokenSource(HttpTimeOutLong))
                {
                    // Qualifying records without a UUID are deleted first, in their own write,
                    // because the dictionary below builds a Guid from every record's bytes.
                    var noUuidRecordList = realm.All<RunningRecord>()
                        .Where(record => record.Uploaded == true && record.Finished == true && record.Loaded && record.UuidBytes == null);
                    realm.Write(() => realm.RemoveRange(noUuidRecordList));

                    // ToDictionary throws on a repeated UUID string, and that exception lands in
                    // the catch below.
                    var uuidUpdateTimeDictionary = realm
                        .All<RunningRecord>()
                        .Where(record => record.Uploaded == true && record.Finished == true && record.Loaded)
                        .ToDictionary(record => new Guid(record.UuidBytes).ToString(), t => t.UpdatedTime);
                    var result = await http.GetSyncRunningRecord(uuidUpdateTimeDictionary,
                        cts.Token);
                    return result;
                }
            }
            catch (Exception ex)
            {
                // A failed request does not fail the run. An empty bean comes back, so subscribers
                // see Cancelled and Idle here and later Completed and Idle from the outer
                // pipeline.
                HandleException(disposeWith, ex);
                return new BranoLia.Bean.Response.BeanRunningSync();
            }
        }

        /// <summary>
        /// Deletes the local records whose UUID string appears in removingUuids, together with
        /// their locations and metrics, in one transaction. Any exception rolls back every deletion
        /// and is not reported through State.
        /// </summary>
        private async Task DeleteRecords(List<string> removingUuids)
        {
            if (removingUuids == null || removingUuids.Count == 0) return;
            using (var realm = await Realm.GetInstanceAsync())
            using (var transaction = realm.BeginWrite())
            {
                try
                {
                    // Matching uses the Guid's default string form, lowercase and hyphenated, and
                    // Contains compares strings by exact case. A record with null UuidBytes throws
                    // here and aborts the whole batch.
                    var targetRecords = realm
                        .All<RunningRecord>()
                        .ToList()
                        .Where(record => removingUuids.Contains(new Guid(record.UuidBytes).ToString()));
                    foreach (var record in targetRecords)
                    {
                        realm.RemoveRange(record.Locations);
                        realm.RemoveRange(record.Metrics);
                        realm.Remove(record);
                    }

                    transaction.Commit();
                }
                catch (Exception e)
                {
                    transaction.Rollback();
                }
            }
        }

        /// <summary>
        /// Fetches each UUID in updateList and overwrites the matching local record while keeping
        /// its local key and its existing link keys. UUIDs with no matching local record are
        /// skipped. The method returns only after every fetch has been handled.
        /// </summary>
        private async Task DownloadToUpdate(List<string> updateList, CompositeDisposable disposeWith)
        {
            if (updateList == null || updateList.Count == 0) return;
            var tcs = new TaskCompletionSource<bool>();
            // Select makes one cold request per UUID, and Merge subscribes to all of them at once,
            // so the requests run concurrently.
            var updateSub = updateList
                .ToObservable()
                .Select(x =>
                    Observable
                        .FromAsync(async () =>
                        {
                            using (var cts = new CancellationTokenSource(HttpTimeOutLong))
                            {
                                try
                                {
                                    return await http.GetRunningRecord(x, cts.Token);
                                }
                                catch (Exception ex)
                                {
                                    // A failed fetch publishes Cancelled and Idle but yields null
                                    // instead of faulting, so the remaining UUIDs carry on.
                                    HandleException(disposeWith, ex);
                                    return null;
                                }
                            }
                        })
                )
                .Where(x => x != null)
                .Merge()
                .Subscribe((beanRecord) =>
                {
                    // The subscriber runs on whichever thread delivered the result, so it opens
                    // its own Realm instance. Realm instances are bound to the thread that opened
                    // them.
                    using (var realm = Realm.GetInstance())
                    using (var transaction = realm.BeginWrite())
                    {
                        try
                        {
                            var newRunningRecord = beanRecord.ToRunningRecord();

                            // Matches on Index as set by ToRunningRecord; ToList loads every
                            // record into memory for the search. If nothing matches, the
                            // transaction is disposed without a commit, which writes nothing.
                            var targetRunningRecord = realm.All<RunningRecord>().ToList().FindFirst(record => record.Index == newRunningRecord.Index);
                            if (targetRunningRecord != null)
                            {
                                // Existing link keys are reused, so Add with update true
                                // overwrites the same LinkedStrava and LinkedHealthKit objects. A
                                // new key is drawn only when the record had no link.
                                var stravaIndex = targetRunningRecord.LinkedStrava?.Index;
                                var healthKitIndex = targetRunningRecord.LinkedHealthKit?.Index;
                                // A Strava link is written only when both the activity id and the
                                // sync time are present.
                                if (beanRecord.StravaActivityId != null &&
                                    beanRecord.StravaLastSyncedTime != null)
                                {
                                    var newLinkedStrava = new LinkedStrava
                                    {
                                        ActivityId = beanRecord.StravaActivityId.Value,
                                        LastSyncedTime = beanRecord.StravaLastSyncedTime.Value,
                                        Index = stravaIndex ??
                                                PrimaryKeyFactory.GetInstance().NextKey(new LinkedStrava(), realm)
                                    };
                                    newRunningRecord.LinkedStrava = newLinkedStrava;
                                    realm.Add(newLinkedStrava, true);
                                }

                                if (beanRecord.HealthKitLastSyncedTime != null)
                                {
                                    var newLinkedHealthKit = new LinkedHealthKit()
                                    {
                                        WorkoutUUID = beanRecord.HealthKitWorkoutUUID,
                                        LastSyncedTime = beanRecord.HealthKitLastSyncedTime.Value,
                                        Index = healthKitIndex ??
                                                PrimaryKeyFactory.GetInstance().NextKey(new LinkedHealthKit(), realm)
                                    };
                                    newRunningRecord.LinkedHealthKit = newLinkedHealthKit;
                                    realm.Add(newLinkedHealthKit, true);
                                }

                                // LocalIndex is the primary key, since Find<RunningRecord>
                                // elsewhere looks records up by it. Copying it makes Add with
                                // update true overwrite the existing object instead of inserting
                                // another.
                                newRunningRecord.LocalIndex = targetRunningRecord.LocalIndex;
                                newRunningRecord.Loaded = true;
                                realm.Add(newRunningRecord, true);
                                transaction.Commit();
                            }
                        }
                        catch (Exception e)
                        {
                            transaction.Rollback();
                        }
                    }
                },
                    exception =>
                    {
                        HandleException(disposeWith, exception);
                        tcs.TrySetResult(false);
                    }, () =>
                    {
                        tcs.TrySetResult(true);
                    })
                .DisposeWith(disposeWith);
            // Awaiting tcs keeps this step open until every fetch has been processed. The outer
            // Merge relies on this to know when the step is done.
            var result = await tcs.Task;
        }

        /// <summary>
        /// Downloads records that exist only on the server, in two phases. Phase one fetches each
        /// summary and stores it at once with a new LocalIndex and Loaded false. Phase two fetches
        /// the full record with locations and metrics, rewrites it under that key with its links,
        /// and marks it Loaded. Both phases use Concat, so requests run one at a time in list
        /// order.
        /// </summary>
        private async Task DownloadToAdd(List<string> addList, CompositeDisposable disposeWith)
        {
            if (addList == null || addList.Count == 0) return;

            var totalCount = addList.Count;
            // Counts finished full downloads, which Buffer delivers in batches.
            var finishedCount = 0;
            var tcs = new TaskCompletionSource<bool>();
            var addRecordSub = addList
                .ToObservable()
                .Select(x =>
                    Observable
                        .FromAsync(async () =>
                        {
                            using (var cts = new CancellationTokenSource(HttpTimeOutLong))
                            {
                                try
                                {
                                    var beanRecord = await http.GetRunningRecord(x, cts.Token);

                                    using (var realm = Realm.GetInstance())
                                    using (var transaction = realm.BeginWrite())
                                    {
                                        try
                                        {
                                            var newRunningRecord = beanRecord.ToRunningRecord();
                                            // Committing here gives the record a stored LocalIndex
                                            // for phase two to reuse.
                                            newRunningRecord.LocalIndex = PrimaryKeyFactory.GetInstance().NextKey(newRunningRecord, realm);
                                            newRunningRecord.Loaded = false;
                                            realm.Add(newRunningRecord);
                                            transaction.Commit();

                                            // LocalIndex is copied onto the bean so phase two
                                            // knows which local object to overwrite.
                                            beanRecord.LocalIndex = newRunningRecord.LocalIndex;
                                            return beanRecord;
                                        }
                                        catch (Exception e)
                                        {
                                            transaction.Rollback();
                                            return null;
                                        }
                                    }
                                }
                                catch (Exception e)
                                {
                                    // A failed fetch yields null, and the Where below drops it, so
                                    // that UUID is skipped without stopping the others. Unlike
                                    // DownloadToUpdate, this path publishes no state change.
                                    return null;
                                }
                            }
                        }, RxApp.TaskpoolScheduler)
                        .Where(x => x != null)
                )
                .Concat()
                .Where(x => x.Index != null)
                .Select(x =>
                    Observable
                        .FromAsync(async () =>
                        {
                            // The full-record request is outside the inner try. If it throws or
                            // times out, the whole chain errors: remaining records are not
                            // fetched, onError publishes Cancelled and Idle and sets tcs false,
                            // and the stored summary keeps Loaded false.
                            using (var cts = new CancellationTokenSource(HttpTimeOutLong))
                            {
                                var beanRecord =
                                    await http.GetRunningRecordFull(x.UUID, cts.Token);
                                using (var realm = Realm.GetInstance())
                                using (var transaction = realm.BeginWrite())
                                {
                                    try
                                    {
                                        var newRunningRecord = beanRecord.Record.ToRunningRecord();
                                        // isExist is false only when the bean carried no
                                        // LocalIndex, and in that case nothing is written.
                                        newRunningRecord.LocalIndex = x.LocalIndex ?? -1;
                                        var isExist = newRunningRecord.LocalIndex != -1;
                                        if (isExist)
                                        {
                                            // Add makes newRunningRecord a managed object, so the
                                            // location and metric back-links and the property
                                            // changes below are all written through it in this
                                            // transaction.
                                            realm.Add(newRunningRecord, true);
                                            foreach (var location in beanRecord.Locations)
                                            {
                                                var convertedLocation = location.ToRunningLocation();
                                                convertedLocation.RunningRecord = newRunningRecord;
                                                // Each location gets its own key from
                                                // PrimaryKeyFactory and points back at the record.
                                                convertedLocation.Index =
                                                    PrimaryKeyFactory.GetInstance().NextKey(convertedLocation,
                                                        realm);
                                                realm.Add(convertedLocation);
                                            }

                                            foreach (var metric in beanRecord.Metrics)
                                            {
                                                var convertedMetric = metric.ToRunningMetric();
                                                convertedMetric.RunningRecord = newRunningRecord;
                                                convertedMetric.Index =
                                                    PrimaryKeyFactory.GetInstance().NextKey(convertedMetric, realm);
                                                realm.Add(convertedMetric);
                                            }

                                            // Unlike DownloadToUpdate, the link objects here
                                            // always get fresh keys, because the record is new to
                                            // this device.
                                            if (beanRecord.Record.StravaActivityId != null)
                                            {
                                                var linkedStrava = new LinkedStrava
                                                {
                                                    Index = PrimaryKeyFactory.GetInstance()
                                                        .NextKey(new LinkedStrava(), realm),
                                                    ActivityId = beanRecord.Record.StravaActivityId.Value,
                                                    LastSyncedTime = beanRecord.Record.StravaLastSyncedTime.Value
                                                };

                                                newRunningRecord.LinkedStrava = linkedStrava;
                                            }

                                            if (beanRecord.Record.HealthKitLastSyncedTime != null)
                                            {
                                                var linkedHealthKit = new LinkedHealthKit
                                                {
                                                    Index = PrimaryKeyFactory.GetInstance()
                                                        .NextKey(new LinkedHealthKit(), realm),
                                                    WorkoutUUID = beanRecord.Record.HealthKitWorkoutUUID,
                                                    LastSyncedTime =
                                                        beanRecord.Record.HealthKitLastSyncedTime.Value
                                                };
                                                newRunningRecord.LinkedHealthKit = linkedHealthKit;
                                            }

                                            // Loaded true is set last. If anything above fails,
                                            // the rollback leaves the phase-one record with Loaded
                                            // false, and CleanUpRealm removes it.
                                            newRunningRecord.Loaded = true;
                                            realm.Add(newRunningRecord, true);
                                            transaction.Commit();
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        transaction.Rollback();
                                    }
                                }
                            }
                        }, RxApp.TaskpoolScheduler)
                )
                .Concat()
                .Buffer(TimeSpan.FromSeconds(5))
                .Subscribe(
                    records => { finishedCount += records.Count; },
                    exception =>
                    {
                        HandleException(disposeWith, exception);
                        tcs.TrySetResult(false);
                    }, () =>
                    {
                        tcs.TrySetResult(true);
                    })
                .DisposeWith(disposeWith);

            // The 5-second Buffer passes finished items to the counter in batches. Completion
            // arrives after the last full download and Buffer's final flush.
            var result = await tcs.Task;
        }

        /// <summary>
        /// Uploads finished, loaded records not yet marked Uploaded, one at a time. After a
        /// one-second pause it links uploaded records to Strava when an account is stored, and to
        /// HealthKit on iOS when any HealthKit permission is granted.
        /// </summary>
        public async Task StartUpload(CompositeDisposable disposeWith)
        {
            // This instance is disposed by hand right after the data is copied out. The upload
            // callbacks run on pool threads, where it cannot be used.
            var realm = Realm.GetInstance();
            {
                var toBeUploadedRealm = realm
                    .All<RunningRecord>()
                    .Where(record => record.Uploaded == false && record.Finished == true && record.Loaded)
                    .ToList();

                // Copies UuidBytes, LocalIndex and a bean, so nothing from the disposed instance
                // is touched afterwards.
                var toBeUploaded = toBeUploadedRealm
                    .Select(x => new
                    {
                        UuidBytes = x.UuidBytes,
                        LocalIndex = x.LocalIndex,
                        Bean = x.ToBeanDetailedRunningRecord(),
                    })
                    .ToList();
                realm.Dispose();

                var tcs = new TaskCompletionSource<bool>();
                var totalCount = toBeUploaded.Count;
                var finishedCount = 0;
                // Concat sends the uploads one after another in query order.
                var uploadSub = toBeUploaded
                    .ToObservable()
                    .Select(uploadingRecord => Observable
                        .FromAsync(async () =>
                        {
                            using (var cts = new CancellationTokenSource(HttpTimeOutLong))
                            {
                                // Built before the try, so a record with null UuidBytes throws
                                // outside the catch and errors the whole upload chain.
                                var uuid = new Guid(uploadingRecord.UuidBytes);
                                try
                                {
                                    var uploadingResult =
                                        await http.AddRunningRecord(uploadingRecord.Bean,
                                            uploadingRecord.LocalIndex, cts.Token);

                                    using (var realm2 = Realm.GetInstance())
                                    using (var transaction = realm2.BeginWrite())
                                    {
                                        try
                                        {
                                            // The server's reply is written back by primary key,
                                            // marked Uploaded and Loaded. The request carried
                                            // LocalIndex, which is that key.
                                            var targetRecord = uploadingResult.ToRunningRecord();
                                            targetRecord.Uploaded = true;
                                            targetRecord.Loaded = true;
                                            realm2.Add(targetRecord, true);
                                            transaction.Commit();
                                        }
                                        catch (Exception e)
                                        {
                                            transaction.Rollback();
                                        }
                                    }
                                }
                                catch (Exception e)
                                {
                                    // Only ApiException codes are handled. Any other failure,
                                    // including a timeout, leaves Uploaded false, so the next run
                                    // picks the record up again.
                                    if (e is BranoLia.ApiException beE)
                                    if (beE.ErrorCode == ErrorCode.DuplicatedUuid)
                                    {
                                        using (var realm2 = Realm.GetInstance())
                                        using (var transaction = realm2.BeginWrite())
                                        {
                                            try
                                            {
                                                // Looks the record up by its UUID bytes. If it is
                                                // missing, this item ends with no change.
                                                var targetRecord = realm2
                                                    .All<RunningRecord>().FirstOrDefault(record =>
                                                        record.UuidBytes == uuid.ToByteArray());

                                                if (targetRecord == null) return;
                                                // On DuplicatedUuid the record gets a new random
                                                // Guid and stays Uploaded false, so a later run
                                                // uploads it under the new UUID.
                                                var newGuid = Guid.NewGuid();
                                                targetRecord.UuidBytes = newGuid.ToByteArray();
                                                targetRecord.Uploaded = false;
                                                realm2.Add(targetRecord, true);
                                                transaction.Commit();
                                            }
                                            catch (Exception ex)
                                            {
                                                transaction.Rollback();
                                            }
                                        }
                                    }
                                    else if(beE.ErrorCode == ErrorCode.AlreadyUploaded)
                                    {
                                        using (var realm2 = Realm.GetInstance())
                                        using (var transaction = realm2.BeginWrite())
                                        {
                                            try
                                            {
                                                var targetRecord = realm2
                                                    .All<RunningRecord>().FirstOrDefault(record =>
                                                        record.UuidBytes == uuid.ToByteArray());

                                                if (targetRecord == null) return;
                                                // On AlreadyUploaded only the flag is set, so the
                                                // record is not sent again.
                                                targetRecord.Uploaded = true;
                                                realm2.Add(targetRecord, true);
                                                transaction.Commit();
                                            }
                                            catch (Exception ex)
                                            {
                                                transaction.Rollback();
                                            }
                                        }
                                    }
                                }
                            }
                        }, RxApp.TaskpoolScheduler)
                    )
                    .Concat()
                    .Subscribe(unit =>
                        {
                            finishedCount += 1;
                        },
                        exception =>
                        {
                            HandleException(disposeWith, exception);
                            tcs.TrySetResult(false);
                        }, () =>
                        {
                            tcs.TrySetResult(true);
                        })
                    .DisposeWith(disposeWith);
                var result = await tcs.Task;
            }
            
            await Task.Delay(1000);
            var isConnectedStrava = await IsConnectedStrava();
            if (isConnectedStrava)
            {
                await StravaUpload();
            }

            // The HealthKit step runs only on iOS and only when at least one HealthKit permission
            // is authorized.
            if (Device.RuntimePlatform == Device.iOS && _healthKitPermission.IsAnyPermissionAuthorized())
            {
                await HealthKitUpload(disposeWith);
            }
        }

        /// <summary>
        /// Saves a workout to HealthKit for each uploaded, loaded record that has a UUID and no
        /// LinkedHealthKit. Each successful save is then reported to the server and the returned
        /// link is stored locally. Saves and link requests run one at a time through Concat.
        /// </summary>
        private async Task HealthKitUpload(CompositeDisposable disposeWith)
        {
            var healthkitInfoList = new List<HealthKitInfo>();
            using (var realm = Realm.GetInstance())
            {
                var runningRecords = new List<RunningRecord>();
                runningRecords = realm
                    .All<RunningRecord>()
                    .Where(record =>
                        record.Uploaded == true && 
                        record.LinkedHealthKit == null && 
                        record.UuidBytes != null && 
                        record.Loaded)
                    .ToList();
                if (!runningRecords.Any()) return;
                // Data is copied into plain HealthKitInfo objects while the Realm instance is
                // open, because the pipeline below runs on pool threads. Missing numbers become 0,
                // and only locations with both latitude and longitude are kept. For example, a
                // record with Indoor == 1 and no coordinates yields IsIndoor true and an empty
                // GpsList.
                healthkitInfoList =  runningRecords
                    .Select(record => new HealthKitInfo
                    {
                        RunningRecordUUID = new Guid(record.UuidBytes).ToString(),
                        Steps = record.StepCount ?? 0,
                        Calories = record.Calories ?? 0,
                        Distance = record.Distance ?? 0,
                        RegisterTime = record.RegisteredTime,
                        ActivityTime = record.ActivityTime ?? 0,
                        IsIndoor = record.Indoor == 1,
                        GpsList = record.Locations.ToList().Where(location => location.Latitude != null && location.Longitude != null )
                            .Select(location => new HealthKitLocationInfo(location.Latitude.Value, 
                                location.Longitude.Value,
                                location.Altitude ?? 0, 
                                location.Accuracy ?? 0, location.RegisteredTime))
                            .ToList()
                    })
                    .ToList();
            }

            var tcs = new TaskCompletionSource<bool>();
            var healthKitInfoSub = healthkitInfoList
                .ToObservable()
                .Where(info => info != null)
                .Select(info => Observable.FromAsync(async () =>
                {
                    var result = await _healthKitService
                        .SaveWorkoutIntoHealthStore(info);
                    return result;
                }, RxApp.TaskpoolScheduler))
                .Concat()
                .Where(result => result.Success)
                .Select(result =>
                    Observable
                        .FromAsync(async () =>
                        {
                            // Failed saves were filtered out before this step, so only successful
                            // workouts are linked. The link's time comes from the current UTC time
                            // through ToPosixMill.
                            string uuid = result.RunningUUID;
                            var linkedHealthKit = new LinkedHealthKit
                            {
                                LastSyncedTime = new DateTimeOffset(DateTime.UtcNow).ToPosixMill(), 
                                WorkoutUUID = result.WorkoutUUID, 
                            };

                            // The server is updated first. Its UpdatedTime is copied to the local
                            // record, and GetBeanRunningSync reports that value on the next run.
                            // An exception here is not caught inside the lambda, so it ends the
                            // pipeline through onError.
                            var updatedTime = (await http.AddLinkedHealthKit(uuid,  linkedHealthKit.ToBeanLinkedHealthKit())).UpdatedTime;

                            using (var realm3 = Realm.GetInstance())
                            using (var transaction = realm3.BeginWrite())
                            {
                                try
                                {
                                    // The link key is drawn inside this transaction. If anything
                                    // fails, the empty catch lets the transaction be disposed
                                    // without a commit, which discards its changes.
                                    var uuidBytes = new Guid(uuid).ToByteArray();
                                    var record = realm3
                                        .All<RunningRecord>()
                                        .Where(item => item.UuidBytes == uuidBytes)
                                        .FirstOrDefault();
                                    if (record != null)
                                    {
                                        linkedHealthKit.Index = PrimaryKeyFactory.GetInstance().NextKey(linkedHealthKit, realm3);
                                        record.LinkedHealthKit = linkedHealthKit;
                                        record.UpdatedTime = updatedTime;
                                        realm3.Add(record, true);
                                        transaction.Commit();
                                    }
                                }
                                catch (Exception e)
                                {
                                }
                            }
                        }, RxApp.TaskpoolScheduler)
                )
                .Concat()
                .Subscribe(
                    x => { },
                    exception =>
                    {
                        HandleException(disposeWith, exception);
                        tcs.TrySetResult(false);
                    }, () =>
                    {
                        tcs.TrySetResult(true);
                    })
                .DisposeWith(disposeWith);
            var upload_result = await tcs.Task;
        }

        /// <summary>
        /// Refreshes the Strava access token when it has expired. It then starts an upload for each
        /// uploaded, loaded record without a LinkedStrava and waits for all of them together.
        /// Records with at least one full coordinate go as outdoor activities with the detailed
        /// bean; the rest go as indoor activities.
        /// </summary>
        private async Task StravaUpload()
        {
            var oauthClient = StravaOAuthClient.GetInstance();
            string accessToken;
            using (var realm = Realm.GetInstance())
            {
                var userStrava = realm.GetUserStrava();
                if (oauthClient.IsExpired(userStrava.ExpiresAt))
                {
                    // Result blocks this thread until the refresh finishes. The new tokens are
                    // saved so later runs reuse them.
                    var newTokens = oauthClient.RefreshToken(userStrava.RefreshToken).Result;
                    realm.Write(() =>
                    {
                        userStrava.AccessToken = newTokens.AccessToken;
                        userStrava.RefreshToken = newTokens.RefreshToken;
                        userStrava.ExpiresAt = newTokens.ExpiresAt;
                        realm.Add(userStrava, true);
                    });
                }

                // The token is read while the instance is still open.
                accessToken = userStrava.AccessToken;
            }

            var tasks = new List<Task>();
            using (var realm = Realm.GetInstance())
            {
                var toBeUploaded = realm
                    .All<RunningRecord>()
                    .Where(record => record.Uploaded == true && record.LinkedStrava == null && record.Loaded)
                    .ToList();

                // Uploads are started without being awaited, so every record in this list is sent
                // concurrently. Each one carries its own continuation that stores the result.
                foreach (var record in toBeUploaded)
                {
                    var strava = new StravaManager(accessToken);
                    var hasVaildGps = record.Locations.Any(location => location.Latitude != null && location.Longitude != null);
                    var uuid = new Guid(record.UuidBytes).ToString();
                    Task<StravaResult> uploadingTask;
                    if (hasVaildGps)
                    {
                        uploadingTask = strava.AddOutdoorActivity(record.ToBeanDetailedRunningRecord(), record.LocalIndex,
                            uuid);
                    }
                    else
                    {
                        uploadingTask = strava.AddIndoorActivity(record.ToBeanRunningRecord(), record.LocalIndex,
                            uuid);
                    }

                    // The continuation runs on the default scheduler, that is on a pool thread, so
                    // it opens its own Realm instance.
                    var updatingTask = uploadingTask.ContinueWith((task) =>
                    {
                        // A failed upload is skipped without any report. The record keeps no
                        // LinkedStrava and is tried again on the next run.
                        if (task.Exception != null) return;
                        var uploadingResult = task.Result;
                        using (var realm2 = Realm.GetInstance())
                        using (var transaction = realm2.BeginWrite())
                        {
                            // Looks the record up by LocalIndex, the primary key passed with the
                            // upload. If the record was deleted in the meantime, the continuation
                            // ends here.
                            var targetRunningRecord = realm2.Find<RunningRecord>(uploadingResult.LocalIndex);
                            if (targetRunningRecord == null) return;
                            var linkedStrava = new LinkedStrava
                            {
                                Index = PrimaryKeyFactory.GetInstance().NextKey(new LinkedStrava(), realm2),
                                ActivityId = uploadingResult.Id,
                                LastSyncedTime = DateTimeOffset.UtcNow.ToPosixMill(),
                            };
                            targetRunningRecord.LinkedStrava = linkedStrava;
                            // The link is committed before the server call. If AddLinkedStrava
                            // fails, the record stays linked locally and keeps its old
                            // UpdatedTime.
                            transaction.Commit();
                            var updatedTime =
                                http.AddLinkedStrava(uploadingResult.UUID, linkedStrava.ToBeanLinkedStrava()).Result
                                    .UpdatedTime;
                            // A separate write stores the server's UpdatedTime on the same record
                            // after the first transaction has closed.
                            realm2.Write(() => targetRunningRecord.UpdatedTime = updatedTime);

                        }
                    }, CancellationToken.None, TaskContinuationOptions.AttachedToParent, TaskScheduler.Default);

                    tasks.Add(updatingTask);
                }
            }

            // Completes when every continuation has finished. An exception from a continuation,
            // such as one from AddLinkedStrava, is rethrown here to the caller.
            await Task.WhenAll(tasks);
        }
    }
}
