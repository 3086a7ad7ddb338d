/*
 * Saves registers only when the folder they point to exists, and otherwise rolls back and throws.
 * Insert and Update each open a connection handler and begin a transaction. They then check the
 * register's folder through a lazily fetched folder access object, and only after that pass the
 * register to the base class and commit. Delete runs the base delete in its own transaction
 * without any folder check. The class is registered under the argument IRegister_CompositeService,
 * which DmsDataModelAccessService builds for IRegister when no context infos are given.
 */
namespace Torderel.PeldeRel.Shared.Base.Data.DataAccess
{
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Threading;

    using Torderel.PeldeRel.Shared.Base.Data.OpCodes;
    using Torderel.PeldeRel.Shared.Interfaces;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
    using Torderel.PeldeRel.Shared.Interfaces.Recorder;
    using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
    using Torderel.PeldeRel.Shared.Interfaces.Services.Data;

    /// <summary>
    /// Register Data Access (Composite service).
    /// </summary>
    [DmsService(typeof(IRegister), Argument = "IRegister_CompositeService")]
    public sealed class RegisterDataModelCompositeService : DmsDataModelCompositeService<IRegister>
    {
        /// <summary>
        /// The folder data access, lazy initialized.
        /// </summary>
        private IDmsDataModelAccess<IFolder> _folderDataAccess;

        #region Interface implementations of IDmsDataModelAccess

        /// <summary>
        /// Inserts the given dto into persistency layer.
        /// </summary>
        /// <param name="dto">Dto to insert</param>
        public override void Insert(IRegister dto)
        {
            using (IConnectionHandler connectionHandler = DataModelConnectionManager.GetConnectionHandler())
            {
                // The transaction begins before the folder check, so both the check and the insert
                // fall between this begin and the commit or rollback below.
                connectionHandler.BeginTransaction();
                // A null register makes the guard throw ArgumentNullException after the
                // transaction has already begun.
                if (this.GuardRegisterParent(dto))
                {
                    base.Insert(dto);
                    connectionHandler.CommitTransaction();
                }
                else
                {
                    // Rolls back before the error is built and thrown, so nothing of the insert
                    // stays. For a register named R1 with no folder, the message reads: cannot
                    // create register R1 (folder: <null>), because folder-parent is NOT valid!
                    connectionHandler.RollbackTransaction();
                    string message = string.Format(CultureInfo.CurrentCulture, "cannot create register {0} (folder: {1}), because folder-parent is NOT valid!", dto.Name, dto.Folder != null ? dto.Folder.Name : "<null>");
                    DmsRecorder.RecordError(ArpDataModelCompositeServicesModule.RegisterInsert, message);
                    throw new DmsDataAccessException(message);
                }
            }
        }

        /// <summary>
        /// Updates the given dto informations in persistency layer.
        /// </summary>
        /// <param name="dto">The dto to be used as source for updates in persistency layer</param>
        public override void Update(IRegister dto)
        {
            using (IConnectionHandler connectionHandler = DataModelConnectionManager.GetConnectionHandler())
            {
                connectionHandler.BeginTransaction();
                // Same rule as Insert: the register is updated only while its folder exists.
                if (this.GuardRegisterParent(dto))
                {
                    base.Update(dto);
                    connectionHandler.CommitTransaction();
                }
                else
                {
                    connectionHandler.RollbackTransaction();
                    string message = string.Format(CultureInfo.CurrentCulture, "cannot update register {0} (folder: {1}), because folder-parent is NOT valid!", dto.Name, dto.Folder != null ? dto.Folder.Name : "<null>");
                    DmsRecorder.RecordError(ArpDataModelCompositeServicesModule.RegisterUpdate, message);
                    throw new DmsDataAccessException(message);
                }
            }
        }

        /// <summary>
        /// Deletes all dtos from persistency layer whose environmental infos match with specified ones and the filter given result match with the given predicate expression.
        /// </summary>
        /// <param name="filterExpression">Lambda function to filter dtos from persistency layer</param>
        /// <returns>
        /// count of affected rows
        /// </returns>
        public override int Delete(Expression<Func<IRegister, bool>> filterExpression)
        {
            int result;
            using (IConnectionHandler connectionHandler = DataModelConnectionManager.GetConnectionHandler())
            {
                connectionHandler.BeginTransaction();
                // There is no folder check here; the base delete runs inside this transaction, and
                // its affected-row count is returned unchanged.
                result = base.Delete(filterExpression);
                connectionHandler.CommitTransaction();
            }

            return result;
        }

        #endregion

        /// <summary>
        /// Gets <see cref="_folderDataAccess"/>, lazy instantiated.
        /// </summary>
        private IDmsDataModelAccess<IFolder> FolderDataAccess
        {
            // The folder access object is fetched once, on first use and with no context infos.
            // Under a race the factory may run more than once, but only one result is stored.
            get { return LazyInitializer.EnsureInitialized(ref this._folderDataAccess, () => DataModelAccessService.AsDataModelAccess<IFolder>()); }
        }

        /// <summary>
        /// Guards the parent (folder) of a given register.
        /// </summary>
        /// <param name="register">given register</param>
        /// <returns>if folder is existing = true, else false</returns>
        private bool GuardRegisterParent(IRegister register)
        {
            if (register == null)
            {
                throw new ArgumentNullException("register", "NO register given!");
            }

            bool folderExists;
            using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.Debug, ArpDataModelCompositeServicesModule.GuardRegisterParent, register.Name))
            {
                // A folder with an Identifier of zero or below, for example 0, counts as missing
                // without any database read.
                if (register.Folder == null || register.Folder.Identifier <= 0)
                {
                    recorderScope.RecordInformation("NO valid folder given");
                    folderExists = false;
                }
                else
                {
                    // Otherwise the folders are read with a filter on that identifier, and any
                    // match counts as an existing parent.
                    folderExists = this.FolderDataAccess.Read(folder => folder.Identifier == register.Folder.Identifier).Any();
                }

                recorderScope.SetScopeReturnValue(folderExists);
            }

            return folderExists;
        }
    }
}
