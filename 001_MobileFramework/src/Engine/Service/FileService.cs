/*
 * Exposes the platform's IFile implementation, resolved through DependencyService once, on the
 * first read of Instance.
 */
using MobileFramework.OnPlatform;
using System;
using Xamarin.Forms;

namespace MobileFramework.Engine.Service
{
    public sealed class FileService
    {
        private static readonly Lazy<IFile> lazy = new Lazy<IFile>(() => DependencyService.Get<IFile>());

        public static IFile Instance { get => lazy.Value; }
    }
}
