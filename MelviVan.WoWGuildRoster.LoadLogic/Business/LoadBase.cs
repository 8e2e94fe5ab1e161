/*
 * Base for all loads. It owns the DataLoad record that tracks a load's start, status and add,
 * error, skip and update counts. Subclasses implement Execute and change the counters through the
 * Status_ properties, which write straight into LoadEntry. They then persist through
 * UpdateLoadEntry, which inserts the record once and updates it after that.
 */
using System;
using System.Web;

namespace MelviVan.WoWGuildRoster.Business
{
    public abstract class LoadBase
    {
        //  Event Data
        private DataLoad _dataLoad = null;

        //  Load Abstract methods
        public abstract void Execute();

        //  Load Properties
        public virtual int Version_Major { get { return 0; } }
        public virtual int Version_Minor { get { return 0; } }
        public virtual int Version_Build { get { return 0; } }
        /// <summary>
        /// Joins the three overridable parts. The armory loads override them as 0, 2 and 0, which
        /// gives "0.2.0".
        /// </summary>
        public string Version { get { return Version_Major.ToString() + "." + Version_Minor.ToString() + "." + Version_Build.ToString(); } }

        protected int Status_Adds { get { return LoadEntry.LoadCount_Adds; } set { this.LoadEntry.LoadCount_Adds = value; } }
        protected int Status_Errors { get { return LoadEntry.LoadCount_Errors; } set { this.LoadEntry.LoadCount_Errors = value; } }
        protected int Status_Skips { get { return LoadEntry.LoadCount_Skips; } set { this.LoadEntry.LoadCount_Skips = value; } }
        protected int Status_Updates { get { return LoadEntry.LoadCount_Updates; } set { this.LoadEntry.LoadCount_Updates = value; } }
        /// <summary>
        /// Created lazily on first access with the start time set to now and the status set to
        /// LoadInProgress. Reading any Status_ property is enough to create it.
        /// </summary>
        public DataLoad LoadEntry
        {
            get
            {
                if (_dataLoad == null)
                {
                    _dataLoad = new DataLoad();
                    _dataLoad.LoadTime_Started = DateTime.UtcNow;
                    _dataLoad.LoadStatus_Enum = WGR_LoadStatus.LoadInProgress;
                }
                return _dataLoad;
            }

            set
            {
                _dataLoad = value;

                // An unset start time (MinValue or MaxValue) is replaced with now. The incoming
                // record must not be null, because it is dereferenced here.
                if (value.LoadTime_Started == DateTime.MinValue || value.LoadTime_Started == DateTime.MaxValue)
                {
                    _dataLoad.LoadTime_Started = DateTime.UtcNow;
                }
                // A negative stored status is treated as unset and becomes LoadInProgress.
                if (value.LoadStatus < 0)
                {
                    _dataLoad.LoadStatus_Enum = WGR_LoadStatus.LoadInProgress;
                }
            }
        }

        protected string _namespace = "MelviVan.WoWGuildRoster.Business";

        //  Constructors     
        public LoadBase()
        {
            // Saving here gives every load a stored record and a positive Load_ID before any
            // derived constructor body runs. Fields that derived constructors set, such as the
            // load type, only reach storage on a later save.
            UpdateLoadEntry();
        }

        public LoadBase(DataLoad existingDataLoad)
        {
            this.LoadEntry = existingDataLoad;
            UpdateLoadEntry();
        }

        /// <summary>
        /// A Load_ID of 0 or less means the record was never stored. It is inserted and the
        /// returned ID is kept, and every later call updates that same record.
        /// </summary>
        public void UpdateLoadEntry()
        {
            if (LoadEntry.Load_ID > 0)
            {
                GuildRosterController.UpdateDataLoad(this.LoadEntry);
            }
            else
            {
                LoadEntry.Load_ID = GuildRosterController.AddDataLoad(this.LoadEntry);
            }
        }

    }
}
