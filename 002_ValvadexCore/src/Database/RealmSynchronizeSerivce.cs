/*
 * Keeps the local RunningRecord objects in Realm in step with the server through HttpManager.
 * Flush uploads every finished record not yet uploaded, sending all requests at once. Sync sends
 * the server a map of local index to update time, then applies the server's remove, download and
 * update lists in that order. Both methods share the _isSynching flag, so a call made while it is
 * set returns without doing any work. Start subscribes to the RunningRecord collection, so a newly
 * inserted record that is not yet uploaded triggers Flush while the device is online.
 */
using Valvadex.Core.Models.Bean.Response;
using Valvadex.Core.Models.Domains;
using Valvadex.Core.Services.Http;
using Valvadex.Services.Database;
using Realms;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Plugin.Connectivity;
using Xamarin.Forms;

namespace Valvadex.Core.Database
{
    public class RealmSynchronizeSerivce
    {
        private static RealmSynchronizeSerivce _instance;

        private readonly Realm _realm;
        private readonly HttpManager _http;

        /// <summary>
        /// Flush and Sync set this under a lock and clear it when their work ends or throws.
        /// </summary>
        private bool _isSynching = false;

        public bool IsOn = false;

        public RealmSynchronizeSerivce()
        {
            _http = HttpManager.GetInstance();

            _realm = Realm.GetInstance();
        }

        public async Task Flush()
        {
            try
            {
                // The check and the set happen under one lock, so two callers cannot both see
                // false and start at the same time.
                lock (this)
                {
                    if (this._isSynching) return;
                    else this._isSynching = true;
                }
                // ToList copies the matching objects into a list, so marking them uploaded later
                // does not change what the loop iterates.
                var uploadingRecordList = _realm.All<RunningRecord>()
                                    .Where(record => record.Uploaded == false && record.Finished == true)
                                    .ToList();

                var uploadingTaskList = new List<Task>();

                foreach (var record in uploadingRecordList)
                {
                    uploadingTaskList.Add(RecordUpload(record));
                }

                // One failed upload makes WhenAll throw and the catch clears the flag. Uploads
                // that had already succeeded keep Uploaded set.
                await Task.WhenAll(uploadingTaskList.ToArray());

                this._isSynching = false;
            }
            catch (Exception e)
            {
                this._isSynching = false;

                System.Console.WriteLine("ERROR : " + e.Message);
            }

        }

        public async Task Sync()
        {
            try
            {
                lock (this)
                {
                    if (this._isSynching) return;
                    else this._isSynching = true;
                }
                // Only records that already have a server Index are reported. Two records sharing
                // one Index make ToDictionary throw, which lands in the catch.
                var localIndexUpdTimeDic = _realm.All<RunningRecord>().Where(record => record.Index != null)
                    .ToDictionary(record => record.Index.Value, record => record.UpdatedTime);

                var uuid = _realm.GetUser().UUID;

                var runningSync = await _http.GetSyncRunningRecord(localIndexUpdTimeDic, uuid);

                // These steps run one after another. On success the flag is cleared by
                // RecordDownload's main-thread work, not here.
                await RecordRemove(runningSync.RemoveList);

                await RecordDownload(runningSync.DownloadList);

                await RecordUpdate(runningSync.UpdateList);
            }
            catch (Exception e)
            {
                this._isSynching = false;

                System.Console.WriteLine("ERROR : " + e.Message);
            }

        }

        /// <summary>
        /// Realm change handler registered by Start; only the first inserted index is examined.
        /// Because the method is async void, an exception cannot reach a caller, so it is caught
        /// here.
        /// </summary>
        private async void Callback(Realms.IRealmCollection<RunningRecord> sender, ChangeSet changes, Exception error)
        {
            try
            {
                if (CrossConnectivity.Current.IsConnected && changes.InsertedIndices.Any())
                {
                    int index = changes.InsertedIndices[0];

                    if (!sender[index].Uploaded.Value)
                    {
                        await Flush();
                    }

                }
            }
            catch (Exception e)
            {

                Console.WriteLine(e.Message);
            }

        }

        private async Task<RunningRecord> RecordUpload(RunningRecord record)
        {
            var uuid = _realm.GetUser().UUID;

            var runningInsert = new V1RunningInsert()
            {
                Record = record,
                Locatoins = record.Locations.ToList(),
                Metrics = record.Metrics.ToList()
            };

            // A missing UUID is only logged, and the request is still sent with a null UUID.
            if (uuid == null)
            {
                System.Console.WriteLine("VALVADEX ERROR : uuid is null.");
            }

            var addedRecord = await _http.AddRunningRecord(runningInsert, uuid);

            // Storing the server Index and Uploaded = true inside a write removes the record from
            // the next Flush query and lets Sync report it by index.
            _realm.Write(() =>
            {
                record.Index = addedRecord.Index;
                record.Uploaded = true;
            });

            return record;
        }

        private async Task RecordDownload(List<long> indexes)
        {
            var getRunningInsertTask = new List<Task>();
            var recordList = new List<V1RunningInsert>();

            foreach (var i in indexes)
            {
                // Each full record is fetched on the thread pool, all at the same time. The lock
                // guards the shared list because several continuations may call Add at once.
                getRunningInsertTask.Add(Task.Run(async () =>
                {
                    var runningInsert = await _http.GetRunningRecordFull(i);
                    lock (recordList)
                    {
                        recordList.Add(runningInsert);
                    }
                }));
            }
            await Task.WhenAll(getRunningInsertTask);

            // Records are sorted newest RegisteredTime first, so the most recent runs are added to
            // Realm first.
            recordList = recordList.OrderByDescending(runningInsert => runningInsert.Record.RegisteredTime).ToList();

            // The Realm writes are posted to the main thread, and RecordDownload returns before
            // they run. The flag is cleared only after every item has been added.
            Device.BeginInvokeOnMainThread(async () =>
            {
                foreach (var item in recordList)
                {
                    await Task.WhenAll(_realm.AddRunningRecord(item));
                }

                this._isSynching = false;
            });
        }

        private async Task RecordUpdate(List<long> indexes)
        {
            foreach (var i in indexes)
            {
                
                    var record = await _http.GetRunningRecord(i);
                    // First throws if no local record has this index, which skips the remaining
                    // updates and reaches Sync's catch.
                    var localRecord = _realm.All<RunningRecord>().First(r => r.Index == i);

                    // Only UpdatedTime, Title and Comment are copied from the server record; every
                    // other local field stays unchanged.
                    _realm.Write(() =>
                    {
                        localRecord.UpdatedTime = record.UpdatedTime;
                        localRecord.Title = record.Title;
                        localRecord.Comment = record.Comment;
                    });
                
            }



        }

        private async Task RecordRemove(List<long> indexes)
        {
            var removeTask = new List<Task>();
            foreach (var i in indexes)
            {
                // Each removal runs in its own background write on the realm that WriteAsync
                // passes in. A missing index makes First throw there, and WhenAll rethrows it.
                removeTask.Add(_realm.WriteAsync((realm) =>
                {
                    realm.Remove(realm.All<RunningRecord>().First(record => record.Index == i));
                }));
            }

            await Task.WhenAll(removeTask);

        }

        public void Start()
        {
            // IsOn stops repeated Start calls from adding more subscriptions.
            if (!IsOn)
            {
                IsOn = true;
                _realm.All<RunningRecord>().SubscribeForNotifications(Callback);
            }
        }

        public static RealmSynchronizeSerivce GetInstance()
        {
            return _instance ?? (_instance = new RealmSynchronizeSerivce());
        }
    }
}
