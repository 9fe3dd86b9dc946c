/*
 * Declares a version-controlled repository that is addressed by local paths, together with the two
 * status enums that its queries return. SelectCurrentDixRepository and SelectRepository choose the
 * repository, and SetRootPath pairs a local root with a repository root. The item, folder, commit
 * and update operations each take an itemLocalPath, or a list of them. Revision numbers are passed
 * as long values.
 */
namespace TordeRio.Dix.Interfaces.Repository
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Extends IDisposable, so whoever holds an instance ends its use with Dispose, for example
    /// through a using block.
    /// </summary>
    [ComVisible(false)]
    public interface IDixRepository : IDisposable
    {
        void SelectCurrentDixRepository();
        void SelectRepository(string repositoryName, string user, string pw);
        void SetRootPath(string localRootPath, string repositoryRootPath);
        void GetItemToPath(string itemLocalPath, string label, string toPath);
        void GetItem(string itemLocalPath, string label);
        void GetItem(string itemLocalPath);
        void CheckOutItem(string itemLocalPath);
        void LockItem(string itemLocalPath, string comment);
        void UnlockItem(string itemLocalPath);
        void CheckInItem(string itemLocalPath, string comment);
        /// <summary>
        /// Besides the returned status, hands back a user string through the out parameter, which
        /// every implementation must assign before returning, even for NotCheckedOut.
        /// </summary>
        ItemCheckOutStatus GetItemCheckOutStatus(string itemLocalPath, out string user);
        void LabelItem(string itemLocalPath, string label, string comment);
        void AddItem(string itemLocalPath, string comment);
        void DeleteItem(string itemLocalPath, string comment);
        void SyncFileToItem(string itemLocalPath, string comment);
        void SyncItemToFile(string itemLocalPath);
        ItemSyncStatus GetItemSyncStatus(string itemLocalPath);
        bool IsCommited(string itemLocalPath);
        void AddFolderItem(string itemLocalPath, string comment, string filemask, bool recurse);
        bool ItemExists(string itemLocalPath);
		bool ItemIsDifferent(string itemLocalPath);
        List<string> GetItemList(string itemLocalPath);
		List<string> GetProjectList(string itemLocalPath, bool recursive);
        void CommitAll(string comment);
        void CommitItem(string itemLocalPath, string comment);
        void CommitItems(List<string> itemLocalPath, string comment);
        void UpdateAll();
        void Update(string itemLocalPath);
        /// <summary>
        /// This overload of Update also hands back a revision number as a long through its out
        /// parameter.
        /// </summary>
        void Update(string itemLocalPath, out long revision);
		bool SupportsV2Logic();
        string GetLocalRootPath();
        void AddIgnores(List<string> ignoreList);
        long GetRepositoryLastChangeRevision(string itemLocalPath);
        long GetWorkingCopyLastChangeRevision(string itemLocalPath);
        string CreateDiff(string itemLocalPath, long rev);
        void Export(string itemLocalPath, string toPath);
        void UpdateItem(string itemLocalPath, bool recursive);
    }

    /// <summary>
    /// NotCheckedOut has value 0, so it is what an unset field of this type holds.
    /// </summary>
    [ComVisible(false)]
    public enum ItemCheckOutStatus
    {
        NotCheckedOut,
        CheckedOutByCurrentUser,
        CheckedOutByOtherUser
    }

    /// <summary>
    /// InSync has value 0 and is the default; Different, OnlyInRepository and OnlyFile follow as 1
    /// to 3 in declared order.
    /// </summary>
    [ComVisible(false)]
    public enum ItemSyncStatus
    {
        InSync,
        Different,
        OnlyInRepository,
        OnlyFile
    }
}
