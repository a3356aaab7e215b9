// Stand-in for HDF5DotNet: the members ICalc's CH5 calls, each handed on to the HDF5 1.10 C library
// (Debian's libhdf5_serial.so.103) by P/Invoke. hid_t is 64-bit, herr_t int, hsize_t and size_t 64-bit
// on x86-64 and arm64 alike. A failing call throws.
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace HDF5DotNet
{
    public class H5Id
    {
        internal readonly long Id;
        internal H5Id(long id) { Id = id; }
    }
    public class H5ObjectWithAttributes : H5Id { internal H5ObjectWithAttributes(long id) : base(id) { } }
    public class H5FileId : H5Id { internal H5FileId(long id) : base(id) { } }
    public class H5GroupId : H5ObjectWithAttributes { internal H5GroupId(long id) : base(id) { } }
    public class H5DataSetId : H5Id { internal H5DataSetId(long id) : base(id) { } }
    public class H5DataSpaceId : H5Id { internal H5DataSpaceId(long id) : base(id) { } }
    public class H5AttributeId : H5Id { internal H5AttributeId(long id) : base(id) { } }
    public class H5DataTypeId : H5Id
    {
        internal H5DataTypeId(long id) : base(id) { }
        public H5DataTypeId(H5T.H5Type type) : base(N.Native(type)) { }
    }

    public class H5Array<T>
    {
        readonly T[] data;
        public H5Array(T[] data) { this.data = data; }

        internal int Pin(Func<IntPtr, int> call)
        {
            var h = GCHandle.Alloc(data, GCHandleType.Pinned);
            try { return call(h.AddrOfPinnedObject()); }
            finally { h.Free(); }
        }
    }

    public class H5AopenByNameException : Exception { internal H5AopenByNameException(string m) : base(m) { } }
    public class H5AreadException : Exception { internal H5AreadException(string m) : base(m) { } }

    public enum H5IndexType { NAME = 0 }
    public enum H5IterationOrder { NATIVE = 2 }

    public static class H5
    {
        static int opened;
        static readonly object sync = new object();

        // Open and Close are paired per caller, so the library is shut only when the last user closes.
        public static void Open()
        {
            lock (sync)
            {
                opened++;
                N.Ck(N.H5open(), "H5open");
                N.Ck(N.H5Eset_auto2(0, IntPtr.Zero, IntPtr.Zero), "H5Eset_auto2");   // failures surface as exceptions instead
            }
        }
        public static void Close()
        {
            lock (sync)
            {
                if (--opened == 0) { N.Ck(N.H5close(), "H5close"); }
            }
        }
    }

    public static class H5F
    {
        public enum OpenMode { ACC_RDONLY = 0 }
        public enum CreateMode { ACC_TRUNC = 2 }
        public enum Scope { LOCAL = 0 }

        /// <summary>
        /// Both open and create pass a file access list set to the strong close degree, where
        /// HDF5DotNet's two-argument overloads pass the default list.
        /// </summary>
        public static H5FileId open(string name, OpenMode mode) => new H5FileId(N.Ck(N.StrongClose(fapl => N.H5Fopen(name, mode, fapl)), "H5Fopen " + name));
        public static H5FileId create(string name, CreateMode mode) => new H5FileId(N.Ck(N.StrongClose(fapl => N.H5Fcreate(name, mode, 0, fapl)), "H5Fcreate " + name));
        public static void close(H5FileId f) => N.Ck(N.H5Fclose(f.Id), "H5Fclose");
        public static void flush(H5FileId f, Scope scope) => N.Ck(N.H5Fflush(f.Id, scope), "H5Fflush");
    }

    public static class H5G
    {
        public static H5GroupId open(H5FileId f, string name) => new H5GroupId(N.Ck(N.H5Gopen2(f.Id, name, 0), "H5Gopen2 " + name));
        public static H5GroupId create(H5Id loc, string name) => new H5GroupId(N.Ck(N.H5Gcreate2(loc.Id, name, 0, 0, 0), "H5Gcreate2 " + name));
        public static void close(H5GroupId g) => N.Ck(N.H5Gclose(g.Id), "H5Gclose");

        public static long getNumObjects(H5GroupId g)
        {
            var info = new long[4];   // H5G_info_t: storage type, link count, max creation order, mounted
            N.Ck(N.H5Gget_info(g.Id, info), "H5Gget_info");
            return info[1];
        }
    }

    public static class H5L
    {
        public static string getNameByIndex(H5GroupId g, string group, H5IndexType type, H5IterationOrder order, long n)
        {
            var name = new byte[N.Ck(N.H5Lget_name_by_idx(g.Id, group, type, order, n, null, 0, 0), "H5Lget_name_by_idx") + 1];
            N.Ck(N.H5Lget_name_by_idx(g.Id, group, type, order, n, name, name.Length, 0), "H5Lget_name_by_idx");
            return Encoding.UTF8.GetString(name, 0, name.Length - 1);
        }
    }

    public static class H5D
    {
        public static H5DataSetId open(H5GroupId g, string name) => new H5DataSetId(N.Ck(N.H5Dopen2(g.Id, name, 0), "H5Dopen2 " + name));
        public static H5DataSetId create(H5GroupId g, string name, H5T.H5Type type, H5DataSpaceId space) =>
            new H5DataSetId(N.Ck(N.H5Dcreate2(g.Id, name, N.Native(type), space.Id, 0, 0, 0), "H5Dcreate2 " + name));
        public static H5DataSpaceId getSpace(H5DataSetId d) => new H5DataSpaceId(N.Ck(N.H5Dget_space(d.Id), "H5Dget_space"));
        public static void read<T>(H5DataSetId d, H5DataTypeId type, H5Array<T> buf) => N.Ck(buf.Pin(p => N.H5Dread(d.Id, type.Id, 0, 0, 0, p)), "H5Dread");
        public static void write<T>(H5DataSetId d, H5DataTypeId type, H5Array<T> buf) => N.Ck(buf.Pin(p => N.H5Dwrite(d.Id, type.Id, 0, 0, 0, p)), "H5Dwrite");
        public static void close(H5DataSetId d) => N.Ck(N.H5Dclose(d.Id), "H5Dclose");
    }

    public static class H5S
    {
        public enum H5SClass { SCALAR = 0 }

        public static H5DataSpaceId create(H5SClass type) => new H5DataSpaceId(N.Ck(N.H5Screate(type), "H5Screate"));
        public static H5DataSpaceId create_simple(int rank, long[] dims) => new H5DataSpaceId(N.Ck(N.H5Screate_simple(rank, dims, null), "H5Screate_simple"));
        public static long getSimpleExtentNPoints(H5DataSpaceId s) => N.Ck(N.H5Sget_simple_extent_npoints(s.Id), "H5Sget_simple_extent_npoints");
        public static void close(H5DataSpaceId s) => N.Ck(N.H5Sclose(s.Id), "H5Sclose");
    }

    public static class H5T
    {
        public enum H5Type { NATIVE_INT, NATIVE_SHORT }
        public enum CreateClass { STRING = 3 }

        public static H5DataTypeId create(CreateClass type, int size) => new H5DataTypeId(N.Ck(N.H5Tcreate(type, size), "H5Tcreate"));
        public static int getSize(H5DataTypeId t) => N.H5Tget_size(t.Id) is long n && n > 0 ? (int)n : throw new Exception("H5Tget_size failed");
        public static void close(H5DataTypeId t) => N.Ck(N.H5Tclose(t.Id), "H5Tclose");
    }

    public static class H5A
    {
        public static H5AttributeId openByName(H5ObjectWithAttributes o, string objName, string name)
        {
            long id = N.H5Aopen_by_name(o.Id, objName, name, 0, 0);
            return id >= 0 ? new H5AttributeId(id) : throw new H5AopenByNameException("H5Aopen_by_name " + objName + " " + name + " failed");
        }
        public static H5AttributeId create(H5GroupId g, string name, H5DataTypeId type, H5DataSpaceId space) =>
            new H5AttributeId(N.Ck(N.H5Acreate2(g.Id, name, type.Id, space.Id, 0, 0), "H5Acreate2 " + name));
        public static H5DataTypeId getType(H5AttributeId a) => new H5DataTypeId(N.Ck(N.H5Aget_type(a.Id), "H5Aget_type"));
        public static void read(H5AttributeId a, H5DataTypeId type, H5Array<byte> buf)
        {
            if (buf.Pin(p => N.H5Aread(a.Id, type.Id, p)) < 0) { throw new H5AreadException("H5Aread failed"); }
        }
        public static void write(H5AttributeId a, H5DataTypeId type, H5Array<byte> buf) => N.Ck(buf.Pin(p => N.H5Awrite(a.Id, type.Id, p)), "H5Awrite");
        public static void close(H5AttributeId a) => N.Ck(N.H5Aclose(a.Id), "H5Aclose");
    }

    static class N
    {
        const string Lib = "libhdf5_serial.so.103";
        static readonly IntPtr lib = dlopen(Lib, 2);   // RTLD_NOW

        /// <summary>
        /// A failing call throws a plain Exception naming the call, unlike HDF5DotNet, which throws
        /// a dedicated exception type for each function. Only H5AopenByNameException and
        /// H5AreadException are kept here.
        /// </summary>
        internal static long Ck(long r, string call) => r >= 0 ? r : throw new Exception(call + " failed");

        // Ids such as the native types are exported variables that H5open sets, so they are read after it.
        static long Global(string name)
        {
            H5open();
            return Marshal.ReadInt64(dlsym(lib, name));
        }
        internal static long Native(H5T.H5Type type) => Global("H5T_" + type + "_g");

        // Files are opened with a strong close degree, so closing a file also closes what is still open in it
        // and releases the file at once.
        internal static long StrongClose(Func<long, long> open)
        {
            long fapl = Ck(H5Pcreate(Global("H5P_CLS_FILE_ACCESS_ID_g")), "H5Pcreate");
            Ck(H5Pset_fclose_degree(fapl, 3), "H5Pset_fclose_degree");   // H5F_CLOSE_STRONG
            long file = open(fapl);
            Ck(H5Pclose(fapl), "H5Pclose");
            return file;
        }

        [DllImport("libdl.so.2")] static extern IntPtr dlopen(string file, int mode);
        [DllImport("libdl.so.2")] static extern IntPtr dlsym(IntPtr handle, string name);

        [DllImport(Lib)] internal static extern int H5open();
        [DllImport(Lib)] internal static extern int H5close();
        [DllImport(Lib)] internal static extern int H5Eset_auto2(long stack, IntPtr func, IntPtr data);
        [DllImport(Lib)] static extern long H5Pcreate(long cls);
        [DllImport(Lib)] static extern int H5Pset_fclose_degree(long fapl, int degree);
        [DllImport(Lib)] static extern int H5Pclose(long plist);
        [DllImport(Lib)] internal static extern long H5Fopen(string name, H5F.OpenMode flags, long fapl);
        [DllImport(Lib)] internal static extern long H5Fcreate(string name, H5F.CreateMode flags, long fcpl, long fapl);
        [DllImport(Lib)] internal static extern int H5Fclose(long file);
        [DllImport(Lib)] internal static extern int H5Fflush(long obj, H5F.Scope scope);
        [DllImport(Lib)] internal static extern long H5Gopen2(long loc, string name, long gapl);
        [DllImport(Lib)] internal static extern long H5Gcreate2(long loc, string name, long lcpl, long gcpl, long gapl);
        [DllImport(Lib)] internal static extern int H5Gget_info(long loc, long[] info);
        [DllImport(Lib)] internal static extern int H5Gclose(long group);
        [DllImport(Lib)] internal static extern long H5Lget_name_by_idx(long loc, string group, H5IndexType type, H5IterationOrder order, long n, byte[] name, long size, long lapl);
        [DllImport(Lib)] internal static extern long H5Dopen2(long loc, string name, long dapl);
        [DllImport(Lib)] internal static extern long H5Dcreate2(long loc, string name, long type, long space, long lcpl, long dcpl, long dapl);
        [DllImport(Lib)] internal static extern long H5Dget_space(long dset);
        [DllImport(Lib)] internal static extern int H5Dread(long dset, long memType, long memSpace, long fileSpace, long xfer, IntPtr buf);
        [DllImport(Lib)] internal static extern int H5Dwrite(long dset, long memType, long memSpace, long fileSpace, long xfer, IntPtr buf);
        [DllImport(Lib)] internal static extern int H5Dclose(long dset);
        [DllImport(Lib)] internal static extern long H5Screate(H5S.H5SClass type);
        [DllImport(Lib)] internal static extern long H5Screate_simple(int rank, long[] dims, long[] maxdims);
        [DllImport(Lib)] internal static extern long H5Sget_simple_extent_npoints(long space);
        [DllImport(Lib)] internal static extern int H5Sclose(long space);
        [DllImport(Lib)] internal static extern long H5Tcreate(H5T.CreateClass type, long size);
        [DllImport(Lib)] internal static extern long H5Tget_size(long type);
        [DllImport(Lib)] internal static extern int H5Tclose(long type);
        [DllImport(Lib)] internal static extern long H5Aopen_by_name(long loc, string objName, string name, long aapl, long lapl);
        [DllImport(Lib)] internal static extern long H5Acreate2(long loc, string name, long type, long space, long acpl, long aapl);
        [DllImport(Lib)] internal static extern long H5Aget_type(long attr);
        [DllImport(Lib)] internal static extern int H5Aread(long attr, long memType, IntPtr buf);
        [DllImport(Lib)] internal static extern int H5Awrite(long attr, long memType, IntPtr buf);
        [DllImport(Lib)] internal static extern int H5Aclose(long attr);
    }
}
