/*
 * Names three actions the manager can request: Install, Uninstall and Set.
 */
using System;
using System.Windows;

namespace SDKManager
{
    public enum Action
    {
        Install,
        Uninstall,
        Set
    }
}
