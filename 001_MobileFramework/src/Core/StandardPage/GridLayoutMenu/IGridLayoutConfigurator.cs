/*
 * Provides grid layout options for a given menu level and element count, plus autorun settings;
 * AutorunCounter is the only settable member.
 */
using System;

namespace MobileFramework.Core.StandardPage.GridLayoutMenu;

public interface IGridLayoutConfigurator
{
    GridLayoutOptions Configurator(int level, int elements);

    string AutorunServiceName { get; }
    Action AutorunAction { get; }
    bool AutorunLaunchOnlyOne { get; }
    TimeSpan AutorunDelay { get; }
    int AutorunCounter { get; set; }
}
