/*
 * Model for one media distribution item that ties a DbDataRecord and a media type to a local file.
 * That file can be checked, loaded, downloaded or looked up remotely, and its extension depends on
 * a distribution group id.
 */
using QUAVORIX.Admin.Components;
using QUAVORIX.SharedData.DbData;

namespace QUAVORIX.Admin;

public interface IMediaDistrItemBaseUserControlModel : IListableItemModel
{
	DbDataRecord DbDataRecord { get; }

	MediaDistrItemBaseUserControlModel.DistributionMediaTypeEnum MediaType { get; }

	string LocalFullFileName { get; }

	bool CanLoadFile(string fileName);

	void LoadFile(string fileName);

	bool DownloadFile();

	string GetPathPrefix();

	string GetFileExtension(int distrGrpId);

	bool ExistsRemoteFile();
}
