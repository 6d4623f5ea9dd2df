/*
 * Reads and writes named attributes on the connection's current trustee and on the groups that
 * trustee belongs to, through the LFSO COM objects. Values of maxSize characters or more are
 * stored as numbered sub-attributes behind a "MULTI-ATTR:n" header, and reads join the pieces back
 * together. Group trustees are looked up once, on first use, into a cache keyed by group name,
 * which also holds the Everyone group under the empty-string key. Update calls Update on each
 * cached group and then on the user trustee. Most failures are caught and ignored, so callers get
 * null, partial results or skipped writes.
 */
using System;
using System.Collections.Generic;
using Obnevio.BatchProcessor.ComponentModel.Design;
using LFSO120Lib;

namespace Obnevio.BatchProcessor.ComponentModel.LFSO92
{
    internal class TrusteeInfoProvider : ITrusteeInfoProvider, IDisposable
    {
        private Lfso92Connection internalConnection;
        /// <summary>
        /// Null until BuildGroups first runs, and never rebuilt afterwards, so group membership
        /// changes during this object's life are not picked up.
        /// </summary>
        private Dictionary<string, ILFSecurableTrustee> groupCache;
        /// <summary>
        /// Null when the connection's trustee is not an ILFSecurableTrustee; single reads then
        /// return null, GetAttributes returns an empty dictionary and writes are dropped.
        /// </summary>
        private readonly ILFSecurableTrustee trustee;
        private const string EveryoneGroupSID = "S-1-1-0";
        /// <summary>
        /// Values of this many characters or more are split: 3000 characters give one chunk, and
        /// 7001 give chunks of 3000, 3000 and 1001.
        /// </summary>
        private const int maxSize = 3000;

        public TrusteeInfoProvider(Lfso92Connection connection)
        {
            this.internalConnection = connection;
            trustee = internalConnection.Trustee as ILFSecurableTrustee;
        }

        #region ITrusteeInfoProvider Implementations

        IEnumerable<string> ITrusteeInfoProvider.Groups
        {
            get
            {
                if (groupCache == null)
                    BuildGroups();

                return groupCache.Keys;
            }
        }

        string ITrusteeInfoProvider.GetAttribute(string attribute)
        {
            return InternalGetAttribute(trustee, attribute);
        }

        void ITrusteeInfoProvider.SetAttribute(string attribute, string value)
        {
            InternalSetAttribute(trustee, attribute, value);
        }

        /// <summary>
        /// Clears sub-attributes left by an earlier split value, then stores the new value directly
        /// or as a header plus chunks; a null value or any COM failure ends the write silently.
        /// </summary>
        protected virtual void InternalSetAttribute(ILFSecurableTrustee trustee, string attribute, string value)
        {
            try
            {
                //try to remove any attributes that will be written differently
                try
                {
                    //remove any previous single attribute settings
                    if (trustee.get_HasAttribute(attribute))
                    {
                        string existing = trustee.get_Attribute(attribute);
                        if (existing != null && existing.StartsWith("MULTI-ATTR:")) //legacy support
                        {
                            // The count after the colon says how many attributeN$ pieces exist and
                            // each is overwritten with null; a count that fails to parse only
                            // skips this cleanup, not the write below.
                            string strAttrCt = existing.Substring("MULTI-ATTR:".Length);
                            int attrCt = int.Parse(strAttrCt);

                            for (int i = 0; i < attrCt; ++i)
                            {
                                string attributeName = string.Format("{0}{1}$", attribute, i);
                                trustee.set_Attribute(attributeName, null);
                            }
                        }
                    }
                }
                catch { }

                if (value.Length < maxSize)
                {
                    trustee.set_Attribute(attribute, value);
                }
                else
                {
                    // Decimal division keeps the fraction so Ceiling rounds up: 7001 / 3000 = 2.33
                    // gives 3 sub-attributes, named attribute0$, attribute1$ and attribute2$.
                    int numSubAttributes = decimal.ToInt32(decimal.Ceiling(value.Length / new decimal(maxSize)));
                    trustee.set_Attribute(attribute, string.Format("MULTI-ATTR:{0}", numSubAttributes));

                    //create sub attributes
                    for (int i = 0; i < numSubAttributes; ++i)
                    {
                        string subAttributeName = string.Format("{0}{1}$", attribute, i);
                        // Every chunk is maxSize long except the last, which takes the remainder,
                        // so Substring never runs past the end.
                        int buffsize = Math.Min(maxSize, value.Length - (i * maxSize));
                        trustee.set_Attribute(subAttributeName, value.Substring(i * maxSize, buffsize));
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Returns null for a null trustee, a missing attribute or any COM or parse failure; a
        /// header value is replaced by its chunks joined in index order.
        /// </summary>
        protected virtual string InternalGetAttribute(ILFSecurableTrustee trustee, string attribute)
        {
            if (trustee != null)
            {
                try
                {
                    if (trustee.get_HasAttribute(attribute))
                    {
                        string result = trustee.get_Attribute(attribute);

                        if (result.StartsWith("MULTI-ATTR"))
                        {
                            string strAttrCt = result.Substring("MULTI-ATTR:".Length);
                            int attrCt = int.Parse(strAttrCt);
                            System.Text.StringBuilder sb = new System.Text.StringBuilder();
                            for (int i = 0; i < attrCt; ++i)
                            {
                                string attributeName = string.Format("{0}{1}$", attribute, i);
                                if (!trustee.get_HasAttribute(attributeName))
                                    attributeName = string.Format("{0}{1}", attribute, i); //not all trustees behave the same

                                sb.Append(trustee.get_Attribute(attributeName));
                            }
                            return sb.ToString();
                        }

                        return result;
                    }
                }
                catch { }
            }

            return null;
        }

        /// <summary>
        /// An unknown group name throws KeyNotFoundException here, while the empty string reads the
        /// Everyone group.
        /// </summary>
        string ITrusteeInfoProvider.GetGroupAttribute(string group, string attribute)
        {
            BuildGroups();
            return InternalGetAttribute(groupCache[group], attribute);
        }

        void ITrusteeInfoProvider.SetGroupAttribute(string group, string attribute, string value)
        {
            BuildGroups();
            InternalSetAttribute(groupCache[group], attribute, value);
        }

        string ITrusteeInfoProvider.UserName
        {
            get { return internalConnection.UserName; }
        }


        string ITrusteeInfoProvider.RepositoryName
        {
            get { return internalConnection.DatabaseName; }
        }

        /// <summary>
        /// Attribute indexes run from 1 to AttributeCount; each matching name is read through
        /// InternalGetAttribute so split values come back whole, and a failure part-way returns
        /// what was gathered so far.
        /// </summary>
        IDictionary<string, string> ITrusteeInfoProvider.GetAttributes(string[] filters)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            try
            {
                if (trustee != null)
                {
                    for (int i = 1; i <= trustee.AttributeCount; ++i)
                    {
                        string attributeName = trustee.get_AttributeName(i);
                        if (IncludeAttribute(attributeName, filters))
                            result[attributeName] = InternalGetAttribute(trustee, attributeName);
                    }
                }
            }
            catch { }
            return result;
        }

        /// <summary>
        /// Unlike GetGroupAttribute, an unknown group is caught here and yields an empty
        /// dictionary.
        /// </summary>
        IDictionary<string, string> ITrusteeInfoProvider.GetGroupAttributes(string group, string[] filters)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            try
            {
                BuildGroups();
                ILFSecurableTrustee groupTrustee = groupCache[group];
                for (int i = 1; i <= groupTrustee.AttributeCount; ++i)
                {
                    string attributeName = groupTrustee.get_AttributeName(i);
                    if (IncludeAttribute(attributeName, filters))
                        result[attributeName] = InternalGetAttribute(groupTrustee, attributeName);
                }
            }
            catch { }
            return result;
        }

        /// <summary>
        /// Case-insensitive prefix match in the current culture: filter "Scan" keeps "scanProfile",
        /// an empty filter string keeps every name and an empty array keeps none.
        /// </summary>
        private bool IncludeAttribute(string attributeName, string[] filters)
        {
            foreach (string filter in filters)
            {
                if (attributeName.StartsWith(filter, StringComparison.CurrentCultureIgnoreCase))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Names that fail to resolve to a securable trustee are skipped; the Everyone entry is
        /// added outside the try, so it is still added when the group listing fails part-way.
        /// </summary>
        private void BuildGroups()
        {
            if (groupCache != null)
                return;

            try
            {
                groupCache = new Dictionary<string, ILFSecurableTrustee>();
                ILFGroupNameCollection groups = trustee.GetGroupNames();
                for (int i = 1; i <= groups.Count; ++i)
                {
                    string groupName = groups[i];
                    ILFSecurableTrustee groupTrustee = null;

                    try
                    {
                        groupTrustee = internalConnection.Repository.GetTrusteeByName(groupName) as ILFSecurableTrustee;
                    }
                    catch
                    {
                        groupTrustee = null;
                    }

                    if (groupTrustee != null)
                        groupCache.Add(groupName, groupTrustee);
                }
            }
            catch { }

            // S-1-1-0 is the well-known Windows SID for Everyone; a failure in this lookup is not
            // caught and reaches the caller.
            groupCache.Add(string.Empty, (ILFSecurableTrustee)internalConnection.Repository.LookupDomainAccount(EveryoneGroupSID));
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Only drops the connection reference; afterwards UserName, RepositoryName and a first
        /// BuildGroups call throw NullReferenceException.
        /// </summary>
        public void Dispose()
        {
            this.internalConnection = null;
        }
        #endregion

        /// <summary>
        /// Each group trustee is updated in its own try, so one failing group does not stop the
        /// rest; groups are updated only if the cache was built, and the user trustee last.
        /// </summary>
        public void Update()
        {
            try
            {
                if (groupCache != null)
                {
                    foreach (ILFSecurableTrustee groupTrustee in groupCache.Values)
                    {
                        try
                        {
                            groupTrustee.Update();
                        }
                        catch { }
                    }
                }

                trustee.Update();
            }
            catch { }
        }
    }
}
