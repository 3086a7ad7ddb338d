/*
 * Builds and stores the revision number and comment for a document being archived. AddRevisionInfo
 * checks its inputs, runs ProcessRevisionInfo, and turns unexpected non-system errors into an
 * OiUseCaseException with message number 959. ProcessRevisionInfo always first computes a
 * proposal: the number is the document's SvRevVersion plus one, at least 1, and the comment is the
 * profile's default or a fixed fallback. If the profile hides the revision comment, the proposal
 * is written silently. Otherwise the revision dialog edits it, and it is written only when the
 * user confirms. The result is false only when the user leaves the dialog without OK, and then
 * nothing is written.
 */
using System;

using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.OiProfileTypes;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Exceptions;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Presentation;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

using Messages = Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Presentation.OiUiGlobals.Messages;
using Opcodes = Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.OpCodes.UseCaseBusinessModule;

namespace Torderel.PeldeRel.OI.UseCases.Business.Services
{
    /// <summary>
    /// The OI revision-info service
    /// </summary>
    [DmsService(typeof(IOiRevisionInfoService))]
    public sealed class OiRevisionInfoService : IOiRevisionInfoService
    {
        /// <summary>
        /// Fallback comment, used whenever the profile supplies no default comment, including an
        /// empty one.
        /// </summary>
        private const string DefaultOiRevisionComment = "Office Revision";

        /// <summary>
        /// Adds revision-info (number and comment) to the given DMS document.
        /// </summary>
        /// <param name="oiDocument">The OI document</param>
        /// <param name="rootDocument">The DMS root document</param>
        /// <returns>
        /// <c>TRUE</c>, if successful; <c>FALSE</c>, if revision-info could not
        /// be added (this implies a user-interaction including cancel.)
        /// </returns>
        /// <exception cref="ArgumentNullException">IF any parameter IS <c>NULL</c>!</exception>
        /// <exception cref="MemberAccessException">If no OI-profile could be accessed from OI-document!</exception>
        /// <exception cref="OiUseCaseException">Any exceptions; see InnerException!</exception>
        /// <value>
        /// This implementation will not display any live revision-info-dialog,
        /// if the rev-comment is 'hidden' in profile!
        /// </value>
        public bool AddRevisionInfo(OiDocument oiDocument, IDmsDocument rootDocument)
        {
            // True on success; false only when the user did not confirm the revision dialog.
            bool result;

            if (oiDocument == null)
            {
                throw new ArgumentNullException(nameof(oiDocument), "NO OI-doc given!");
            }

            if (rootDocument == null)
            {
                throw new ArgumentNullException(nameof(rootDocument), "NO root-document given!");
            }

            // The profile is checked here because the hide check and the comment strategies both
            // need it; this check throws before any recorder scope opens.
            if (oiDocument.Profile == null)
            {
                throw new MemberAccessException("NO OI-profile!");
            }

            // The scope records the document subject as its detail.
            using (var rs = DmsRecorder.RecordScope(
                Reasons.Action, Opcodes.AddRevisionInfo, rootDocument.Subject))
            {
                try
                {
                    // All recorder work, dialog display and property writes happen inside this
                    // call.
                    result = ProcessRevisionInfo(oiDocument, rootDocument);

                    rs.RecordInformation($"processing revision-info returned = {result}");
                }
                catch (Exception ex)
                {
                    // Exceptions that IsSystemException flags are rethrown as they are, without an
                    // error entry.
                    if (ex.IsSystemException())
                    {
                        throw;
                    }

                    // Every other error is logged once here, before it is rethrown or wrapped
                    // below.
                    DmsRecorder.RecordError(Reasons.Action, Opcodes.AddRevisionInfo, null, ex);

                    // OiUseCaseException, such as a missing dialog or missing dialog values,
                    // passes through with its own message.
                    if (ex.IsOfType<OiUseCaseException>())
                    {
                        throw;
                    }

                    // Any other error is wrapped with message number 959 and the Report
                    // recommendation; the original stays available as InnerException.
                    var uex = new OiUseCaseException(
                        $"Beim Ermitteln der Revisionsinformationen für das Dokument '{rootDocument.Subject}' " +
                        "ist ein schwerwiegender Fehler (Exception) aufgetreten.", ex)
                    {
                        DmsErrorNumber = Messages.MakeMessageNumber(Messages.ErrorAddRevisionInfo),
                        RecommendedActions = ActionRecommendations.Report
                    };
                    throw uex;
                }

                // Reached only without an exception, so the scope value is the real true or false
                // outcome.
                rs.SetScopeReturnValue(result);
            }

            return result;
        }

        #region private methods

        /// <summary>
        /// Determines, whether the OI-client rev-comment should be hidden.
        /// </summary>
        /// <param name="profile">The profile</param>
        /// <returns><c>TRUE</c> or <c>FALSE</c> (incl. default when option not applicable)</returns>
        /// <exception cref="ArgumentNullException">If NO profile-parameter could be accessed from client!</exception>
        private bool HideRevisionInfo(OiProfileBase profile)
        {
            // Defaults to false, so profile types without a hide option always get the dialog.
            bool result = false;

            if (profile == null)
            {
                throw new ArgumentNullException(nameof(profile), "NO OI-profile given!");
            }

            using (var rs = DmsRecorder.RecordScope(
                Reasons.Action, Opcodes.HideRevisionInfo, profile.GetType().Name))
            {
                // check profile-type
                switch (profile)
                {
                    // Archive and add profiles each carry their own HideRevisionComment flag, so
                    // each type needs its own case.
                    case OiProfileArchive convertedProfile:

                        result = convertedProfile.HideRevisionComment;
                        rs.RecordInformation($"profile-setting = {result}");

                        break;
                    case OiProfileAdd convertedProfile:

                        result = convertedProfile.HideRevisionComment;
                        rs.RecordInformation($"profile-setting = {result}");

                        break;
                    // Any other profile type keeps false; the logged text names only the add
                    // profile type.
                    default:
                        rs.RecordInformation(
                            $"profile is NOT of requested type {typeof(OiProfileAdd).Name} (-> {profile.GetType().Name})");
                        break;
                }

                rs.SetScopeReturnValue(result);
            }

            return result;
        }

        /// <summary>
        /// Processes revision-info for the given (after-save or after-update) document.
        /// </summary>
        /// <param name="oiDocument">The OI document</param>
        /// <param name="dmsDocument">The underlying DMS document</param>
        /// <returns>
        /// <c>TRUE</c> if rev-info process SUCCEEDED; <c>FALSE</c> if user did cancel process.
        /// </returns>
        /// <exception cref="ArgumentNullException">If any given argument is <c>NULL</c>!</exception>
        /// <exception cref="MemberAccessException">If profile could NOT be accessed from OI-document!</exception>
        private bool ProcessRevisionInfo(OiDocument oiDocument, IDmsDocument dmsDocument)
        {
            // Starts as true so the silent path reports success without a dialog.
            bool result = true;

            if (oiDocument == null)
            {
                throw new ArgumentNullException(nameof(oiDocument), "NO OI-document given!");
            }

            if (dmsDocument == null)
            {
                throw new ArgumentNullException(nameof(dmsDocument), "NO DMS-doc given!");
            }

            if (oiDocument.Profile == null)
            {
                throw new MemberAccessException("OI-profile is <null>!");
            }

            using (var rs = DmsRecorder.RecordScope(
                Reasons.Action, Opcodes.ProcessRevisionInfo, dmsDocument.Subject))
            {
                // always check for current revision-info
                var revisionInfo = GetCurrentRevisionInfo(oiDocument, dmsDocument);
                // The proposal is computed before the hide check because both paths need it: the
                // dialog prefills it and the silent path writes it.
                rs.RecordInformation(revisionInfo.ToString());

                // check, if rev-comment is to be hidden
                if (!HideRevisionInfo(oiDocument.Profile))
                {
                    // False when the user did not press OK; nothing is written to the document in
                    // that case.
                    result = UpdateRevisionInfoViaDialog(oiDocument, revisionInfo);
                    rs.RecordInformation($"rev-dialog ENDED : continue = {result}");

                    // set result, if OK
                    if (result)
                    {
                        rs.RecordInformation($"NEW rev-info: {revisionInfo.Number} | {revisionInfo.Comment}");
                        // Writes the object the dialog just updated in place, with the user's
                        // values.
                        SetCurrentRevisionInfo(dmsDocument, revisionInfo);
                    }
                }
                else
                {
                    // rev-dialog-setting is 'don't show dialog' -> continue process silently!
                    rs.RecordInformation("rev-dialog HIDDEN -> setting rev-info SILENT!");
                    // The silent path writes the proposal unchanged: the incremented number and
                    // the profile default or fallback comment.
                    SetCurrentRevisionInfo(dmsDocument, revisionInfo);
                }

                rs.SetScopeReturnValue(result);
            }

            // False only on dialog cancel; all errors leave this method as exceptions instead.
            return result;
        }

        /// <summary>
        /// Proposes the next revision from the stored SvRevVersion property. Examples: "3" gives 4,
        /// "0" gives 1, "-3" gives -2 and then 1, and a missing or non-numeric value gives 0 and
        /// then 1.
        /// </summary>
        private OiRevisionInfo GetCurrentRevisionInfo(OiDocument oiDocument, IDmsDocument dmsDocument)
        {
            if (oiDocument == null)
            {
                throw new ArgumentNullException(nameof(oiDocument), "NO OI-document given!");
            }

            if (dmsDocument == null)
            {
                throw new ArgumentNullException(nameof(dmsDocument), "NO DMS-doc given!");
            }

            OiRevisionInfo result;

            using (var rs = DmsRecorder.RecordScope(Reasons.Action, Opcodes.GetCurrentRevisionInfo, dmsDocument.Subject))
            {
                // increment rev-info and set default revision-number if necessary
                if (!int.TryParse(
                    dmsDocument.Properties.GetPropertyValue("SvRevVersion"),
                    out int number))
                {
                    // An unparsable or missing value starts at 0, which the clamp below raises to
                    // 1.
                    number = 0;
                }
                else
                {
                    // increment
                    number++;
                }

                // Keeps revision numbers at 1 or above, whatever value was stored.
                if (number <= 0)
                {
                    number = 1;
                }

                // get a comment by applying specific rules
                string comment = GetRevisionCommentByStrategies(oiDocument);

                // Logs the proposal before it is shown or written.
                rs.RecordInformation($"number = {number} | comment = {comment}");

                // The caller receives this new object; the dialog path later changes its fields in
                // place.
                result = new OiRevisionInfo
                {
                    Number = number,
                    Comment = comment
                };
            }

            return result;
        }

        /// <summary>
        /// Shows the revision-info-dialog and returns/updates the revision information edited by the user.
        /// </summary>
        /// <param name="oiDocument">The OI document</param>
        /// <param name="revisionInfo">The revision info</param>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="OiUseCaseException"></exception>
        private bool UpdateRevisionInfoViaDialog(OiDocument oiDocument, OiRevisionInfo revisionInfo)
        {
            if (oiDocument == null)
            {
                throw new ArgumentNullException(nameof(oiDocument), "NO OI-document given!");
            }

            if (revisionInfo == null)
            {
                throw new ArgumentNullException(nameof(revisionInfo), "NO revision-info!");
            }

            // Assigned only when a dialog exists; otherwise the method throws first.
            bool result;

            using (var dms = DmsRecorder.RecordScope(Reasons.Action, Opcodes.UpdateRevisionInfoViaDialog))
            {
                // use new / fresh dialog UI
                var dialog = DmsServiceProvider.GetServiceComponent<IOiRevisionInfoDialog>();
                // A missing dialog component is an error, not a silent skip, because the profile
                // asked for user input.
                if (dialog != null)
                {
                    try
                    {
                        // show dialog
                        result = dialog.ShowRevisionInfoDialog(revisionInfo) == AppComponents.Interfaces.OfficeIntegration.OiMessageResult.OK;

                        if (result)
                        {
                            // update rev-info object from dialog values
                            var tmpRevInfo = dialog.GetRevisionInfo();
                            if (tmpRevInfo != null)
                            {
                                // Copies the user's values into the caller's object, which is why
                                // ProcessRevisionInfo can write revisionInfo afterwards without
                                // getting a new instance.
                                revisionInfo.Number = tmpRevInfo.Number;
                                revisionInfo.Comment = tmpRevInfo.Comment;

                                // apply strategies, if the user left the comment empty
                                if (string.IsNullOrEmpty(revisionInfo.Comment))
                                {
                                    // An emptied comment is refilled by the strategies, so the stored
                                    // comment is never empty on this path.
                                    revisionInfo.Comment = GetRevisionCommentByStrategies(oiDocument);

                                    dms.RecordInformation($"rev-comment-strategies APPLIED = {revisionInfo.Comment}");
                                }

                            }
                            else
                            {
                                // OK without readable values is treated as a failure rather than as a
                                // cancel.
                                dms.RecordInformation("ERROR: NO new revision-information");

                                throw new OiUseCaseException(
                                    "Aus dem Revisionsinformations-Dialog konnten keine Revisionsinformationen ermittelt werden.");
                            }
                        }
                    }
                    finally
                    {
                        // The dialog is disposed on every path, including the throws above.
                        dialog.Dispose();
                    }
                }
                else
                {
                    dms.RecordInformation("ERROR: could NOT retrieve revision-info-dialog!");

                    throw new OiUseCaseException(
                        "Der Revisionsinformations-Dialog konnte nicht ermittelt werden.");
                }

                // Records whether the user confirmed the dialog.
                dms.SetScopeReturnValue(result);
            }

            return result;
        }

        /// <summary>
        /// Sets the updated revision-info into the DMS documents properties.
        /// </summary>
        /// <param name="dmsDocument">The DMS document</param>
        /// <param name="revisionInfo">The revision info</param>
        /// <exception cref="ArgumentNullException">If <paramref name="dmsDocument"/> IS <c>NULL</c>!</exception>
        /// <exception cref="ArgumentNullException">If <paramref name="revisionInfo"/> IS <c>NULL</c>!</exception>
        private void SetCurrentRevisionInfo(IDmsDocument dmsDocument, OiRevisionInfo revisionInfo)
        {
            if (dmsDocument == null)
            {
                throw new ArgumentNullException(nameof(dmsDocument), "NO DMS-doc given!");
            }

            if (revisionInfo == null)
            {
                throw new ArgumentNullException(nameof(revisionInfo), "NO revision-info!");
            }

            // The number goes to the SvRevVersion property and the comment to SvRevComment.
            using (var rs = DmsRecorder.RecordScope(Reasons.Action, Opcodes.SetCurrentRevisionInfo, dmsDocument.Subject))
            {
                // set as properties directly
                dmsDocument.Properties.SetPropertyValue(
                    "SvRevVersion", revisionInfo.Number.ToString());
                dmsDocument.Properties.SetPropertyValue(
                    "SvRevComment", revisionInfo.Comment);

                // Logged after the property write, so the entry appears only if the write did not
                // throw.
                rs.RecordInformation("revision-info SET as doc-properties");
            }
        }

        /// <summary>
        /// Gets the rev-comment for the current document - by using the following strategies:
        /// <list type="alphabetical">
        /// <item>
        /// Use profile-based "default" comment
        /// </item>
        /// <item>
        /// Use fall-back comment
        /// </item>
        /// </list>
        /// </summary>
        /// <param name="oiDocument">The OI document</param>
        /// <returns>The resulting / applied comment</returns>
        /// <exception cref="ArgumentNullException">If OI-document IS <c>NULL</c>!</exception>
        /// <exception cref="MemberAccessException">If <see cref="OiDocument.Profile"/> IS <c>NULL</c>!</exception>
        private string GetRevisionCommentByStrategies(OiDocument oiDocument)
        {
            // Used both for the initial proposal and to refill a comment the user left empty in
            // the dialog.
            if (oiDocument == null)
            {
                throw new ArgumentNullException(nameof(oiDocument), "NO OI-document given!");
            }

            if (oiDocument.Profile == null)
            {
                throw new MemberAccessException("NO OI-profile given!");
            }

            string result;

            using (var rs = DmsRecorder.RecordScope(Reasons.Action, Opcodes.GetRevisionCommentByStrategies))
            {
                // profile comment
                result = GetDefaultCommentFromProfile(oiDocument.Profile);

                // check for comment at all (fall back)
                if (string.IsNullOrEmpty(result))
                {
                    // The profile default comes first. Both null and "" fall through to the fixed
                    // fallback, so the result is never empty.
                    result = DefaultOiRevisionComment;
                    rs.RecordInformation("using FALLBACK-COMMENT!");
                }

                // Records the comment that was finally chosen.
                rs.SetScopeReturnValue("rev-comment = " + result);
            }

            return result;
        }

        /// <summary>
        /// Gets the default rev-comment from <paramref name="profile"/>, if it type-compatibilitiy is given.
        /// </summary>
        /// <param name="profile">The OI profile</param>
        /// <returns>The rev-comment; may be <c>NULL</c>, if NO default specified in profile</returns>
        /// <exception cref="ArgumentNullException">If NO profile parameter specified!</exception>
        private string GetDefaultCommentFromProfile(OiProfileBase profile)
        {
            // Null is rejected here even though the callers already check the profile.
            if (profile == null)
            {
                throw new ArgumentNullException(nameof(profile), "NO OI-profile given!");
            }

            string result;

            using (var rs = DmsRecorder.RecordScope(
                Reasons.Action, Opcodes.GetDefaultCommentFromProfile, profile.GetType().Name))
            {
                // Only archive profiles carry DefaultComment; any other type, add profiles
                // included, gives null, which sends the caller to the fallback.
                result = (profile as OiProfileArchive)?.DefaultComment;

                // Null or empty shows as "rev-comment = " with nothing after it.
                rs.SetScopeReturnValue("rev-comment = " + result);
            }

            return result;
        }

        #endregion private methods

    }
}
