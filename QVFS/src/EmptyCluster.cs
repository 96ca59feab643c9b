namespace QVFS
{
    /// <summary>
    /// A run of Length free clusters starting at cluster StartIndex.
    /// </summary>
    public struct EmptyCluster
    {
        public int StartIndex;
        public int Length;
    }
}
