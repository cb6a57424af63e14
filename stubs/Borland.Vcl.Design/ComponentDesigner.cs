// Stand-in for the Delphi IDE's ComponentDesigner unit: the IDE's environment as a design window asks it (modal editing in the Object Inspector, the IDE's registry key).
using System;
using System.Collections.Generic;
using Borland.Vcl;

namespace Borland.Vcl.Design
{
    public interface IDesignEnvironment
    {
        void ModalEdit(char EditKey, TCustomForm ReturnWindow);
        string GetBaseRegKey();
    }
    public interface IComponentDesigner { IDesignEnvironment GetEnvironment(); }

    /// <summary>The IDE's environment without a screen: each ModalEdit (the Object Inspector takes the key, then gives the focus back to the window) is kept in ModalEdits.</summary>
    public class TDesignEnvironment : IComponentDesigner, IDesignEnvironment
    {
        public readonly List<(char EditKey, TCustomForm ReturnWindow)> ModalEdits = new List<(char, TCustomForm)>();
        public IDesignEnvironment GetEnvironment() { return this; }
        public void ModalEdit(char EditKey, TCustomForm ReturnWindow) { ModalEdits.Add((EditKey, ReturnWindow)); }
        /// <summary>Delphi 2005's (BDS 3.0) key under HKEY_CURRENT_USER.</summary>
        public string GetBaseRegKey() { return "\\Software\\Borland\\BDS\\3.0"; }
    }
}

namespace Borland.Vcl.Design.Units
{
    /// <summary>The ComponentDesigner unit: the IDE's component designer (Delphi's global ComponentDesigner).</summary>
    public sealed class ComponentDesigner
    {
        public static readonly TDesignEnvironment Instance = new TDesignEnvironment();
    }
}
