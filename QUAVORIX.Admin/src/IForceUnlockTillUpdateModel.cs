/*
 * Loads and saves FutDbItem lists; LoadData's minVersion is optional and defaults to null.
 */
using System.Collections.Generic;
using QUAVORIX.Admin.Components;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin;

public interface IForceUnlockTillUpdateModel
{
	List<FutDbItem> LoadData(QUAVORIXVersion minVersion = null);

	int SaveData(List<FutDbItem> items);
}
