/*
 * The IParcelableCreator Android calls to rebuild parcelled objects of type T. CreateFromParcel
 * delegates to the function passed at construction, and NewArray allocates a typed array.
 */
using System;
using Android.OS;
using Java.Interop;
using Teldanor.MobileNav.AIS;

namespace Teldanor.MobileNav.AIS
{

    public sealed class GenericParcelableCreator<T> : Java.Lang.Object, IParcelableCreator where T : Java.Lang.Object, new()
    {
        private readonly Func<Parcel, T> _createFunc;

        public GenericParcelableCreator(Func<Parcel, T> createFromParcelFunc)
        {
            _createFunc = createFromParcelFunc;
        }

        public Java.Lang.Object CreateFromParcel(Parcel source)
        {
            return _createFunc(source);
        }

        public Java.Lang.Object[] NewArray(int size)
        {
            // The array's elements are all null; a size of 0 gives an empty array.
            return new T [size];
        }

    }
}
