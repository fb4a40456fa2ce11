// Stand-in for the Android platform (Mono.Android): Java.Lang basics. Plain .NET objects, no Java VM.
using System;
using Android.Runtime;

namespace Java.Lang
{
    public class Object : IJavaObject, IDisposable
    {
        static long handles;
        /// <summary>
        /// Handle is only a per-object counter here, not a JNI reference as in Mono.Android, and no
        /// Java object stands behind it.
        /// </summary>
        readonly IntPtr handle = new IntPtr(System.Threading.Interlocked.Increment(ref handles));

        public Object() { }

        public IntPtr Handle => handle;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing) { }
    }

    public interface ICharSequence : IJavaObject
    {
        char CharAt(int index);
        int Length();
    }

    public sealed class String : Object, ICharSequence, Java.IO.ISerializable
    {
        readonly string value;
        public String(string value) { this.value = value ?? ""; }
        public char CharAt(int index) => value[index];
        public int Length() => value.Length;
        public override string ToString() => value;
    }
}
