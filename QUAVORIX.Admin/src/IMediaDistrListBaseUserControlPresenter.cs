/*
 * List presenter that adds a bulk insert and must be disposed.
 */
using System;
using QUAVORIX.Admin.Components;

namespace QUAVORIX.Admin;

public interface IMediaDistrListBaseUserControlPresenter : IListableContainerPresenter, IDisposable
{
	void BulkInsert();
}
