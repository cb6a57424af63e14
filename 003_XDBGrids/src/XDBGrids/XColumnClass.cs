/*
 * Alias class reference bound by its attribute to TXColumn, whose GetOriginalType returns the
 * TXColumn metaclass type rather than TXColumn itself.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl;
using Borland.Vcl.Units;
namespace XDBGrids
{
	[TClassRefAttribute(typeof(TXColumn))]
	public class TXColumnClass : TAliasTypeBase
	{
		public TXColumnClass()
		{
		}
		public System.Type GetOriginalType()
		{
			System.Type result = typeof(TXColumn.MetaTXColumn);
			return result;
		}
	}
}
