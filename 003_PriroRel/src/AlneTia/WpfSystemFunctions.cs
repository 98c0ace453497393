/*
 * Opens URLs through Xamarin.Forms; the Uri constructor throws for null or non-absolute strings.
 */
using System;

// ReSharper disable once CheckNamespace
namespace AlneTia
{
    class WpfSystemFunctions : Win32SystemFunctions
    {
        public override void NativeOpenURL(string uri)
        {
            Xamarin.Forms.Device.OpenUri(new Uri(uri));
        }
    }
}
