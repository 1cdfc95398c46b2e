namespace ConnectConfig
{
    public partial class ConfigModel
    {
#region Interfaces
        /// <summary>
        /// Interface to receive notification when an item is added, removed; renamed or cleared.
        /// </summary>
        public interface IConfigNotify
        {
            /// <summary>
            /// Notifies the form that an entry was added.
            /// </summary>
            /// <param name="entry">The added entry.</param>
            /// <param name="parentEntry">The parent of the added entry.</param>
            void OnItemAdded(TreeEntry entry, TreeEntry parentEntry);


            /// <summary>
            /// Notifies the form that an entry was removed.
            /// </summary>
            /// <param name="entry">The removed entry.</param>
            /// <param name="parentEntry">The parent of the removed entry.</param>
            void OnItemRemoved(TreeEntry entry, TreeEntry parentEntry);


            /// <summary>
            /// Notifies the form that an entry was renamed.
            /// </summary>
            /// <param name="entry">The entry renamed.</param>
            void OnItemRenamed(TreeEntry entry);


            /// <summary>
            /// Notifies the form that all items were removed.
            /// </summary>
            void OnConfigCleared();


            /// <summary>
            /// Notifies the form that the file has has been modified.
            /// </summary>
            void OnConfigModified();
        }
        #endregion
    }
}
