/*
 * Lists the items of a backup, with its type and creation time, for XML serialization; each item
 * is an "Item" element inside "BackupItems". Items compare by value: two are equal when name,
 * checksum and size all match. The hash is built from the same three fields, so equal items give
 * equal hashes.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using Belnevo.Common.Utils;

namespace Belnevo.CloudBackup.Agent.Core.Model
{
    [Serializable]
    public class BelnevoCloudBucketManifest : ISerializerSerializable
    {
        [XmlElement("BackupType")]
        public BackupType BackupType { get; set; }

        [XmlArray("BackupItems")]
        [XmlArrayItem("Item")]
        public List<BelnevoCloudBucketManifestItem> Items { get; set; }

        [XmlElement("Created")]
        public DateTime Created { get; set; }

    }
    
    [Serializable]
    public class BelnevoCloudBucketManifestItem
    {
        /// <summary>
        /// XmlSerializer needs this parameterless constructor to create items while reading.
        /// </summary>
        public BelnevoCloudBucketManifestItem()
        {
            
        }

        public BelnevoCloudBucketManifestItem(string name, string checksum, long size)
        {
            Name = name;
            Checksum = checksum;
            Size = size;
        }

        [XmlElement("Name")]
        public string Name { get; set; }

        [XmlElement("Checksum")]
        public string Checksum { get; set; }

        [XmlElement("Size")]
        public long Size { get; set; }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            if (obj.GetType() != this.GetType())
            {
                return false;
            }
            // Hands off to the private typed overload, because the check above has already ruled
            // out a different runtime type.
            return Equals((BelnevoCloudBucketManifestItem) obj);
        }

        public override int GetHashCode()
        {
            // Unchecked lets the multiplication wrap on overflow instead of throwing. A null name
            // or checksum adds zero. The name hash is multiplied by 397 and xored with the
            // checksum hash, and that result is multiplied by 397 and xored with the size hash.
            unchecked
            {
                var hashCode = (Name != null ? Name.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (Checksum != null ? Checksum.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ Size.GetHashCode();
                return hashCode;
            }
        }

        private bool Equals(BelnevoCloudBucketManifestItem other)
        {
            return string.Equals(Name, other.Name) && string.Equals(Checksum, other.Checksum) && Size == other.Size;
        }
    }
}
