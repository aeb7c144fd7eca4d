namespace QUAVORIX.SqlScriptBuilder.XmlDataClasses
{
	public class Extra
	{
		/// <summary>
		/// Appended verbatim to the generated command when the target database is allowed.
		/// </summary>
		public string ExtraText;

		/// <summary>
		/// Somente para inline extras, que fazem parte do comando Create Table
		/// </summary>
		public string AllowedDatabases = "";  // campo lowercase texto com nome dos bancos separado por ; que aceitam esse campo (meta field é pra ser usado somente em criação de tabelas)
	}
}
