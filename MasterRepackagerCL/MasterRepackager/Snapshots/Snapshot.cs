using System;
using System.Collections.Generic;
using Microsoft.Win32;
using ProtoBuf;

namespace MasterRepackager.Snapshots
{
    /// <summary>
    /// What a capture records of the machine: every file found in the captured folders and every
    /// registry value. Stored as protobuf, inside a zip when written by capture.
    /// </summary>
    [ProtoContract]
    public class Snapshot
    {
        [ProtoMember(1)]
        public List<CapturedFile> Files { get; set; } = new List<CapturedFile>();

        [ProtoMember(2)]
        public List<CapturedRegistryValue> RegistryValues { get; set; } = new List<CapturedRegistryValue>();
    }

    [ProtoContract]
    public class CapturedFile
    {
        [ProtoMember(1)]
        public string Path { get; set; }

        [ProtoMember(2)]
        public long Size { get; set; }

        [ProtoMember(3)]
        public DateTime LastWriteTime { get; set; }
    }

    /// <summary>
    /// One registry value. Key is the full key path with its hive (HKEY_LOCAL_MACHINE\SOFTWARE\...),
    /// Name is empty for the key's default value. Value is text: a string as it is, a DWord as its
    /// decimal number, binary data as lowercase hex digits without separators.
    /// </summary>
    [ProtoContract]
    public class CapturedRegistryValue
    {
        [ProtoMember(1)]
        public string Key { get; set; }

        [ProtoMember(2)]
        public string Name { get; set; }

        [ProtoMember(3)]
        public RegistryValueKind Type { get; set; }

        [ProtoMember(4)]
        public string Value { get; set; }
    }
}
