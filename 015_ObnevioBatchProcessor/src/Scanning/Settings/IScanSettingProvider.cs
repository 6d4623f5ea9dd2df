/*
 * Contract for a group of UI settings that is filled from trustee attributes and saved through a
 * trustee provider.
 */
using System.Collections.Generic;
using Obnevio.BatchProcessor.Runtime;
using Obnevio.BatchProcessor.ComponentModel;

namespace Obnevio.BatchProcessor.Scanning.Settings
{
	internal interface IScanSettingProvider
	{
		IEnumerable<IUISetting> Settings { get; }

		void SaveValues(ITrusteeInfoProvider trusteeProvider);
		void LoadValues(IDictionary<string, string> trusteeAttributes, ITrusteeInfoProvider trusteeProvider);
	}
}
