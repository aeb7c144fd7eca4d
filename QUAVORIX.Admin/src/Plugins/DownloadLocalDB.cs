/*
 * Hands handlers a mutable list of query strings.
 */
using System.Collections.Generic;

namespace QUAVORIX.Admin.Plugins;

public delegate void DownloadLocalDB(List<string> queries);
