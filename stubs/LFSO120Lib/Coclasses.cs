// Stand-in for the repository server's COM client library: coclasses (declarations only for now).
using System;
using System.Runtime.InteropServices;

namespace LFSO120Lib
{
    public class LFDatabaseClass { }
    public class LFFolderClass : LFFolder
    {
        public int ID => throw new NotImplementedException();
        public string Name => throw new NotImplementedException();
        public string FullPath => throw new NotImplementedException();
        public void Create(string name, LFFolder parent, bool inheritTemplate) => throw new NotImplementedException();
        public void LockObject(Lock_Type lockType) => throw new NotImplementedException();
        public void UnlockObject() => throw new NotImplementedException();
        public LFEntryListing GetEntryListing(LFEntryListingParams listingParams, int preloadRows) => throw new NotImplementedException();
    }
    public class LFVolumeClass { }
    public class LFTemplateClass { }
    public class LFTagClass { }
    public class LFRectangleClass : LFRectangle
    {
        public int Left { get; set; }
        public int Top { get; set; }
        public int Right { get; set; }
        public int Bottom { get; set; }
    }
    public class LFSigningKeyPairFactoryClass
    {
        public LFSigningKeyPair GetSigningKeyPair(string loadType, object parameters) => throw new NotImplementedException();
    }
    [Guid("2d75c0f5-52fa-49b6-9171-e30b9cdff584")]
    public class LFConnectionClass { }
    [Guid("e895ddd7-eb61-458e-a934-88dc59a30692")]
    public class LFDocumentClass { }
    [Guid("1FD52A10-0E62-4C70-ACE8-7F06920F8393")]
    public class LFEntryListingParamsClass { }
}
