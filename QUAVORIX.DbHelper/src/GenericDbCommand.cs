/*
 * Wraps a provider's IDbCommand so that callers write one portable SQL dialect. Setting
 * CommandText runs ConvertSqlSyntax, which rewrites placeholder tokens, date literals, functions,
 * hints, Unicode literals and ROWNUM limits into the syntax of the connection's provider. It then
 * records the result as the connection's LastStatement. MakeParamName builds placeholders in the
 * provider's style. Execution failures are rethrown as DbException carrying this command.
 * ExecuteReader returns a GenericDataReader linked back to this command, and ExecuteDataTable
 * builds a detached DataTable from the results. The Connection, and so its Provider, must be set
 * before CommandText, because the conversion switches on it.
 */
using System;
using System.Data;
using System.Reflection;
using QUAVORIX.Utilities;
using System.Text.RegularExpressions;
using System.Text;

namespace QUAVORIX.DbHelper
{
    public class GenericDbCommand : IDbCommand
	{
		/// <summary>
		/// The wrapped provider command. Every execution, parameter and timeout member uses it.
		/// </summary>
		internal IDbCommand iCommand;
		/// <summary>
		/// The wrapper connection. Its Provider selects the SQL conversion and parameter style, and
		/// ExecuteNonQuery checks its ReadOnly flag. Setting the native connection through the
		/// explicit IDbCommand.Connection does not change this field.
		/// </summary>
		internal GenericDbConnection connection;
		internal GenericDbTransaction iTransaction;

        #region IDisposable Members

        bool _disposed;
		~GenericDbCommand()
        {
            this.Dispose(false);
        }

        /// <summary>
        /// Rewrites the SQL for connection.Provider in several passes: first the provider-specific
        /// rewrites, then a derived-table alias for UNION selects on SQL Server and PostgreSQL, and
        /// finally the conversion of ROWNUM limits for any provider other than Oracle. The order
        /// inside each case matters, as noted on the steps.
        /// </summary>
        string ConvertSqlSyntax(string sql)
        {

            // Replaces every ###NAME(expr)### with replaceString, inserting expr as {0}. For
            // example, with the SQLite pattern '{0}', ###TO_DATE_MILLISEC(x)### becomes 'x'. The
            // search restarts from the start of the text after each replacement, and it needs a
            // )### after each opening token.
            string ReplaceSqlTokenFunction(string inputString, string functionName, string replaceString)
            {
                int i1;
                while ((i1 = inputString.IndexOf("###" + functionName + "(", StringComparison.Ordinal)) > 0)
                {
                    int i2 = inputString.IndexOf(")###", i1, StringComparison.Ordinal);
                    int iS = i1 + ("###" + functionName + "(").Length;
                    string res = "";
                    if (iS > 0)
                    {
                        string expr = inputString.Substring(iS, i2 - iS);
                        res = string.Format(replaceString, expr);
                    }
                    else
                    {
                        res = replaceString;
                    }
                    inputString = inputString.Substring(0, i1) + res + inputString.Substring(i2 + ")###".Length);
                }
                return inputString;
            }

            int i;
            switch (connection.Provider)
            {
                case ProviderType.Oracle:
                    //special functions
                    sql = ReplaceSqlTokenFunction(sql, "TO_DATE_MILLISEC", "TO_TIMESTAMP({0},'yyyy-mm-dd hh24:mi:ss.ff3')");
					break;
                case ProviderType.SQLite:
                    //special functions
                    sql = ReplaceSqlTokenFunction(sql, "TO_DATE_MILLISEC", "'{0}'");
                    // Each TO_DATE(...) up to its first ')' becomes just its first quoted literal.
                    // A date-only literal in the form 'dddd-dd-dd' gets a midnight time inserted
                    // before its closing quote (index 11), so it compares the same way as full
                    // timestamp text.
                    while ((i = sql.IndexOf("TO_DATE(", StringComparison.Ordinal)) > 0)
                    {
                        int e = sql.IndexOf(@")", i, StringComparison.Ordinal);
						string p = sql.Substring(i, e-i+1);
						string d = p.Substring(p.IndexOf("'", StringComparison.Ordinal));
						d = d.Substring(0, d.IndexOf("'",2, StringComparison.Ordinal)+1);
						if(Regex.IsMatch(d, @"^'\d\d\d\d-\d\d-\d\d'$")) d = d.Insert(11, " 00:00:00");
						sql=sql.Replace(p, d);
                    }

                    // The rewrite of ADD_DAYS(GETDATE(), +n) or ADD_DAYS(GETDATE(), -n) into
                    // SQLite's date(..., '+n days') must run before the plain GETDATE()
                    // replacement below. Once GETDATE() is replaced, the pattern can no longer
                    // match.
                    var re = new Regex(@"ADD_DAYS\(GETDATE\(\), ((?<sign>[-+]))((?<group>\d\d*))\)", RegexOptions.IgnoreCase);
                    sql = re.Replace(sql, m => $"date(DATETIME('now'), '{m.Groups["sign"].Value}{m.Groups["group"].Value} days')");

					sql = sql.Replace("GETDATE()", "DATETIME('now')");
					break;
                case ProviderType.Postgres:
                    while ((i = sql.IndexOf(@"TO_DATE(", StringComparison.Ordinal)) > 0)
                    {
                        int e = sql.IndexOf(@")", i, StringComparison.Ordinal);
                        string p = sql.Substring(i, e - i + 1);
                        string d = p.Substring(p.IndexOf("'", StringComparison.Ordinal));
                        d = d.Substring(0, d.IndexOf("'", 2, StringComparison.Ordinal) + 1);
                        // The literal found is measured with its quotes. A date-only literal is 12
                        // characters, so anything longer holds a time and becomes a TIMESTAMP
                        // literal instead of a DATE literal.
                        if (d.Length > 12)
                            sql = sql.Replace(p, @"TIMESTAMP " + d + " ");
                        else
                            sql = sql.Replace(p, @"DATE " + d + " ");
                    }
                    //special functions
                    sql = ReplaceSqlTokenFunction(sql, "TO_DATE_MILLISEC", @"TIMESTAMP '{0}'");
                    // Only UPPER applied to a bare identifier or a dotted column is cast to
                    // VARCHAR. UPPER around an expression with other characters is left unchanged.
                    var regex = new Regex("(UPPER)\\((?<group>(\\w|\\.)+)\\)", RegexOptions.IgnoreCase);
                    sql = regex.Replace(sql, m => $"UPPER(CAST({m.Groups["group"].Value} AS VARCHAR))");
                    // Oracle's sequence call seq_x.nextval becomes nextval('seq_x').
                    sql = Regex.Replace(sql, @"\b(\w+)\.nextval\b", m => $"nextval('{m.Groups[1].Value.ToLower()}')", RegexOptions.IgnoreCase);
                    // PostgreSQL (15 on) refuses a number run into the next keyword (">=0OR", as the reports'
                    // time windows write it), which Oracle and SQL Server read as two tokens.
                    sql = Regex.Replace(sql, @"\b(\d+)(OR|AND)\b", "$1 $2");
                    // A line break written as the two characters \n in a verbatim string (the financial
                    // overview's article causal queries) stands between two tokens: PostgreSQL refuses it
                    // (quoted literals keep theirs).
                    sql = Regex.Replace(sql, @"'(?:[^']|'')*'|\s\\n(?=[\s,])", m => m.Value[0] == '\'' ? m.Value : " ");
                    break;
                case ProviderType.SqlServer:
                    // A --SQLHINT marker is blanked out, so the rest of that line becomes active
                    // SQL on SQL Server only. Other providers still read it as a comment.
                    sql = sql.Replace("--SQLHINT", " ");
                    sql = sql.Replace("||", "+");
                    sql = sql.Replace("SUBSTR(", "SUBSTRING(");
                    var rregex = new Regex(@"\bLENGTH\(", RegexOptions.IgnoreCase);
                    sql = rregex.Replace(sql, m => "LEN(");
                    sql = sql.Replace("TRUNCDATE(", "DBO.TRUNCDATE(");
                    sql = sql.Replace("ADD_DAYS(", "DBO.ADD_DAYS(");
                    sql = sql.Replace("DATE_MINUTES(", "DBO.DATE_MINUTES(");
                    sql = sql.Replace("DIFF_DAYS(", "DBO.DIFF_DAYS(");
                    // Collapses the doubled prefix made when the source already wrote
                    // DBO.ADD_DAYS( and similar calls. It must run after the prefix replacements
                    // above.
                    sql = sql.Replace("DBO.DBO.", "DBO.");
                    if (connection.UnicodeLiterals)
                        sql = sql.Replace("AS VARCHAR", "AS NVARCHAR");
                    while ((i = sql.IndexOf(@"TO_DATE(", StringComparison.Ordinal)) > 0)
                    {
                        int e = sql.IndexOf(@")", i, StringComparison.Ordinal);
                        string p = sql.Substring(i, e - i+1);
                        string d = p.Substring(p.IndexOf("'", StringComparison.Ordinal));
                        d = d.Substring(0, d.IndexOf("'",2, StringComparison.Ordinal)+1);
                        // Produces ODBC escape literals: {ts '...'} when the quoted value is
                        // longer than a 12-character date-only literal, and {d '...'} otherwise.
                        if(d.Length>12)
                            sql=sql.Replace(p,"{ts "+d+"}");
                        else
                            sql=sql.Replace(p,"{d "+d+"}");
                    }
                    //special functions
                    sql = ReplaceSqlTokenFunction(sql, "TO_DATE_MILLISEC", "'{0}'");

					int ip,p1;
					string hint, nohint;
					while ((ip = sql.IndexOf("/*SQLHINT", StringComparison.Ordinal)) > 0)
                    {
						p1=sql.IndexOf("*/", ip, StringComparison.Ordinal);
						hint=sql.Substring(ip, p1-ip+2);
						nohint=hint.Replace("/*SQLHINT"," ").Replace("*/"," ");
						sql = sql.Replace(hint, nohint);
					}
                    // TO_CHAR with a dd.mm.yyyy format becomes DBO.DATE_TOCHAR(expr,flag). The
                    // flag is 1 when the quoted format between the comma and ')' exceeds 12
                    // characters (the date and its quotes), so it holds a time too, else 0.
                    int tc = 0, fmt;
                    while((ip=sql.IndexOf(@"TO_CHAR(", tc, StringComparison.Ordinal))>0 && (fmt=sql.IndexOf("dd.mm.yyyy", ip, StringComparison.Ordinal))>0)
                    {
                        int c = sql.IndexOf(@",", ip, StringComparison.Ordinal);
                        int e = sql.IndexOf(@")", c, StringComparison.Ordinal);
                        // This dd.mm.yyyy lies past the closing parenthesis of this TO_CHAR, so it
                        // belongs to a later call. The search resumes after this TO_CHAR( without
                        // rewriting it.
                        if (fmt > e)
                        {
                            tc = ip + 8;
                            continue;
                        }
                        string s1 = sql.Substring(ip+8, c-(ip+8));
                        string s2 = sql.Substring(c+1, e-c-1);
                        if (s1.Length > 0 && s2.Length > 0)
                        {
                            string ins = sql.Substring(0, ip) + "DBO.DATE_TOCHAR(" + s1 + ",";
                            if (s2.Trim().Length > 12)
                                ins += "1)";
                            else
                                ins += "0)";
                            ins += sql.Substring(e+1);
                            sql = ins;
                        }
                    }
                    // Prefixes N to each opening quote of a string literal not already preceded by
                    // N. A doubled quote inside a literal is copied as an escaped quote and does
                    // not end the literal. For example, 'it''s' becomes N'it''s'.
                    if (connection.UnicodeLiterals && sql.IndexOf("'", StringComparison.Ordinal)>0)
					{
						StringBuilder sbsql=new StringBuilder("",sql.Length+10);
						bool inText=false;
						for(int i3=0; i3<sql.Length; i3++)
						{
							if(sql[i3]=='\'')
							{
								if(inText && i3<sql.Length-1 && sql[i3+1]=='\'')
								{
									sbsql.Append("'");
									i3++;
								}
								else if(inText)
								{
									inText=false;
								}
								else
								{
									if(i3==0 || sql[i3-1]!='N')
									{
										sbsql.Append('N');
									}
									inText=true;
								}
							}
							sbsql.Append(sql[i3]);
						}
						sql=sbsql.ToString();
					}
                    break;
            } //switch(connection.Provider)
            
            if(connection.Provider==ProviderType.SqlServer || connection.Provider==ProviderType.Postgres)
            {
                //converting sql syntax
                var regexUnionTest = new Regex(@"^(SELECT(\s|\n)+\*(\s|\n)+FROM \(((.|\n)+) UNION ((.|\n)+) \)($|\n|(\s+(WHERE|ORDER BY|GROUP BY)\s+.*?)))", RegexOptions.IgnoreCase);
                // Match never returns null, and a Length of 0 means no match. The rewrite only
                // runs for SELECT * FROM ( ... UNION ... ) optionally followed by WHERE, ORDER BY
                // or GROUP BY.
                if (regexUnionTest.Match(sql.Trim())?.Length != 0) { 
                    var regexUnion = new Regex(@"^(SELECT(\s|\n)+\*(\s|\n)+FROM \((.|\n)+) UNION ((.|\n)+) \)", RegexOptions.IgnoreCase);
                    int length = regexUnion.Match(sql).Length;
                    string sqlTmp = sql;
                    // Inserts an alias right after the parenthesis that closes the UNION subquery,
                    // so the derived table has a name.
                    sql = sqlTmp.Substring(0, length);
                    sql += " AS aliasTmp ";
                    sql += sqlTmp.Substring(length);
                }
            }

            if(connection.Provider!=ProviderType.Oracle && sql.StartsWith("SELECT", StringComparison.OrdinalIgnoreCase))
			{
                // Turns an Oracle-style WHERE or AND ROWNUM <= n into the provider's row limit.
                // For example, SELECT a FROM t WHERE ROWNUM <= 10 AND b=1 becomes, on SQL Server,
                // SELECT TOP 10 a FROM t  WHERE b=1. The AND after the removed condition becomes
                // WHERE. On PostgreSQL or SQLite it becomes ... WHERE b=1 LIMIT 10.
                var regexWhere = new Regex(@"(AND|WHERE)( *)ROWNUM( *)(<=)", RegexOptions.IgnoreCase);
                var matchResult = regexWhere.Match(sql);
                int r_length = matchResult.Length;
				int r_index = matchResult.Index;
                var regexPos = new Regex(@"SELECT (?!DISTINCT)|SELECT DISTINCT ", RegexOptions.IgnoreCase);
                // This is the length of the leading SELECT or SELECT DISTINCT, with its trailing
                // space, in the unmodified text. The rewrite below keeps that prefix intact, so
                // the offset still points past it.
                int pos_length = regexPos.Match(sql).Length;
				if(r_index>0)
				{
					int pos = r_index+r_length;
					for(;Char.IsWhiteSpace(sql[pos]);pos++) {}
					int ptmp=pos;
					for(;sql.Length>ptmp&&Char.IsDigit(sql[ptmp]); ptmp++){}
					string rowcnt = sql.Substring(pos, ptmp-pos);
					string str = sql.Substring(ptmp);
					if(Regex.IsMatch(sql.Substring(r_index,r_length),"^( *)WHERE", RegexOptions.IgnoreCase) && Regex.IsMatch(str,"^( *)AND", RegexOptions.IgnoreCase))
					{
					    // The lookbehind replaces only the first AND, the one with no earlier AND
					    // before it, because the WHERE clause lost its first condition.
					    str=Regex.Replace(sql.Substring(ptmp), "(?<!AND.*)AND", "WHERE", RegexOptions.IgnoreCase);
					}
					sql=sql.Substring(0,r_index)+str;
					if(connection.Provider==ProviderType.SqlServer)
					{
						// Taking the rest of the text from pos_length-1 keeps the space before the
						// select list. For example, "SELECT " plus "TOP 10" plus " a FROM ..."
						// gives "SELECT TOP 10 a FROM ...".
						sql=sql.Substring(0,pos_length)+"TOP "+rowcnt+sql.Substring(pos_length-1);
					}
					else if(connection.Provider==ProviderType.Postgres || connection.Provider==ProviderType.SQLite)
					{
						sql+=" LIMIT "+rowcnt;
					}
					else if(connection.Provider==ProviderType.DB2)
					{
						sql+=" FETCH FIRST "+rowcnt+" ROWS ONLY";
					}
				}
			}
            return sql;
        }

        #endregion

        public string MakeParamName(string name)
		{
			switch(connection.Provider)
			{
				case ProviderType.SqlServer:
					return "@"+name;
				case ProviderType.SQLite:
					return "?";
				case ProviderType.DB2:
					return "?";
				default:
					return ":"+name;
			}
		}

		public GenericDbDataParameter CreateParameter()
		{
			return new GenericDbDataParameter() { DbDataParameter = iCommand.CreateParameter() };
		}

		/// <summary>
		/// Returns the placeholder text so the caller can embed it in CommandText. For positional
		/// providers this is always "?".
		/// </summary>
		public string CreateAndAddParameter(string fieldName, DbType dbType)
		{
			GenericDbDataParameter p = CreateParameter();
			p.ParameterName = MakeParamName(fieldName);
			p.DbType=dbType;
			AddParameter(p);
			return p.ParameterName;
		}

		public GenericDbConnection Connection
		{
			get {return connection;}
			set {connection=value;}
		}

		public IDataParameterCollection Parameters
		{
			get {return iCommand.Parameters;}
		}

		public IDbDataParameter GetParameter(int i)
		{
			return (IDbDataParameter) iCommand.Parameters[i];
		}

		public void AddParameter(GenericDbDataParameter param)
		{
			Parameters.Add(param.DbDataParameter);
		}

		public void ClearParameters()
		{
			Parameters.Clear();
		}

		public GenericDbTransaction Transaction
		{
			get {return iTransaction;}
			// Keeps the wrapped provider command's transaction in step with the wrapper. Setting
			// null clears both.
			set 
			{
				iTransaction=value;
				if(iTransaction==null)
				{
					iCommand.Transaction=null;
				}
				else
				{
					iCommand.Transaction=iTransaction.iTransaction;
				}
			}
		}

		public void Cancel()
		{
			iCommand.Cancel();
		}

		public void Prepare()
		{
			iCommand.Prepare();
		}

		public CommandType CommandType
		{
			get {return iCommand.CommandType;}
			set {iCommand.CommandType=value;}
		}

		public GenericDataReader ExecuteReader()
		{
			return ExecuteReader(CommandBehavior.Default);
		}

		/// <summary>
		/// Failures from the provider are rethrown as DbException with this command. Setting
		/// Command on the reader lets it find the provider.
		/// </summary>
		public GenericDataReader ExecuteReader(CommandBehavior behavior)
		{
			try
			{
                GenericDataReader reader = new GenericDataReader();
                reader.iDataReader = iCommand.ExecuteReader(behavior);
				reader.Command=this;
				return reader;
			}
			catch(Exception e)
			{
				throw new DbException(this, e);
			}
		}

        public object ExecuteScalar()
        {
            try
            {
                return iCommand.ExecuteScalar();
            }
            catch (Exception e)
            {
                throw new DbException(this, e);
            }
        }

		public int ExecuteNonQuery()
		{
			try
			{
			    // On a read-only connection the statement is not sent to the database, and 1 is
			    // returned as the affected row count.
			    if (connection.ReadOnly)
			    {
			        return 1;
			    }
			    return iCommand.ExecuteNonQuery();
			}
			catch(Exception e)
			{
				throw new DbException(this, e);
			}
		}

		public DataTable ExecuteDataTable()
		{
			try
			{
				// On SQL Server the timeout is raised to 900 seconds, which overwrites any value
				// set earlier. The table is built by hand, so GetManagedFieldType can type
				// integer-like decimal columns as int or long.
				if(this.Connection.Provider==ProviderType.SqlServer)
				{
					this.CommandTimeout=900;
					using(GenericDataReader rd=ExecuteReader())
					{
						DataTable ret = new DataTable();
						// The table is named "dummy".
						ret.TableName="dummy";
						using(DataTable schema = rd.GetSchemaTable())
						{
							for(int i=0;i<rd.FieldCount;i++)
							{
								DataColumn col = new DataColumn(rd.GetName(i),rd.GetManagedFieldType(i, schema));
								if(col.DataType==typeof(DateTime))
								{
									// DateTime columns are set to Unspecified mode, so their
									// values carry no local or UTC kind.
									col.DateTimeMode=DataSetDateTime.Unspecified;
								}
								ret.Columns.Add(col);
							}
						}
						object[] values = new object[rd.FieldCount];
						while(rd.Read())
						{
							DataRow row = ret.NewRow();
							// The values buffer is reused for every row. Assigning it to ItemArray
							// copies the values into the row.
							rd.GetValues(values);
							row.ItemArray=values;
							ret.Rows.Add(row);
						}
						return ret;
					}
				}
				else  //other providers
				{
				    var adap = this.Connection.CreateAdapter();
					{
					    DataSet ds = new DataSet();
						adap.SelectCommand=this.iCommand;
						adap.Fill(ds);
						{
							DataTable ret = ds.Tables[0];
							// The first table is removed from the DataSet so it can be returned
							// without its parent DataSet.
							ds.Tables.Remove(ret);
							foreach(DataColumn col in ret.Columns)
							{
								if(col.DataType==typeof(DateTime))
								{
									col.DateTimeMode=DataSetDateTime.Unspecified;
								}
							}
							return ret;
						}
					}
				}
			}
			catch(Exception e)
			{
				throw new DbException(this, e);
			}
		}

		public int CommandTimeout
		{
			get {return iCommand.CommandTimeout;}
			set {iCommand.CommandTimeout=value;}
		}
		
		public string CommandText
		{
			get 
			{
				return iCommand.CommandText;
			}
			set
			{
                // The text is converted for the current provider before it is stored, so the
                // getter returns the converted SQL, not the text assigned. The connection's
                // LastStatement records the same converted text.
                iCommand.CommandText = ConvertSqlSyntax(value);
				Connection.LastStatement=iCommand.CommandText;
			}
		}

		#region IDbCommand Members

	    public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (_disposed)
                return;

            if (disposing)
            {
                // The _disposed flag makes repeated calls do nothing. The wrapped command is
                // disposed only from Dispose(), not from the finalizer.
                if (iCommand != null) iCommand.Dispose();
            }
            _disposed = true;
        }
        
        System.Data.IDataReader System.Data.IDbCommand.ExecuteReader(System.Data.CommandBehavior behavior)
		{
			return this.ExecuteReader(behavior);
		}

		System.Data.IDataReader System.Data.IDbCommand.ExecuteReader()
		{
			return this.ExecuteReader();
		}

		IDbDataParameter System.Data.IDbCommand.CreateParameter()
		{
			// Returns the provider's native parameter, unlike the public CreateParameter, which
			// wraps it in GenericDbDataParameter.
			return this.iCommand.CreateParameter();
		}

		IDbConnection System.Data.IDbCommand.Connection
		{
			get
			{
				return this.iCommand.Connection;
			}
			set
			{
				this.iCommand.Connection=value;
			}
		}

		/// <summary>
		/// The getter always reports None, and assigned values are discarded.
		/// </summary>
		public UpdateRowSource UpdatedRowSource
		{
			get
			{
				return System.Data.UpdateRowSource.None;
			}
			set
			{
			}
		}

		IDbTransaction System.Data.IDbCommand.Transaction
		{
			get
			{
				return this.iCommand.Transaction;
			}
			set
			{
				this.iCommand.Transaction=value;
			}
		}
		#endregion

		/// <summary>
		/// Read by reflection only on Oracle. Other providers get 0.
		/// </summary>
		public int RowSize
		{
            get
            {
                var type = this.iCommand.GetType();
                if(_providerType==ProviderType.Oracle) return SafeConvert.ToInt32(type.GetMethod("get_RowSize",BindingFlags.Public|BindingFlags.Instance)?.Invoke(iCommand, null));
                return 0;
            }
        }

        ProviderType? _providerType { get { return Connection?.Provider ;}}

		public int InitialLONGFetchSize
		{
			get
			{
			    // GetDeclaredProperty only finds a property declared on the runtime type itself,
			    // not an inherited one. The getter returns 0, and the setter does nothing, for
			    // providers other than Oracle.
			    if(_providerType==ProviderType.Oracle)
                    return SafeConvert.ToInt32(this.iCommand.GetType().GetTypeInfo().GetDeclaredProperty("InitialLONGFetchSize")?.GetValue(iCommand));
			    return 0;
			}
			set
			{
                if(_providerType==ProviderType.Oracle)
                    this.iCommand.GetType().GetTypeInfo().GetDeclaredProperty("InitialLONGFetchSize")?.SetValue(iCommand, value, null);
			}
		}

		/// <summary>
		/// Exposes the wrapped command. Text set directly on it skips ConvertSqlSyntax and the
		/// LastStatement update.
		/// </summary>
		public IDbCommand GetNativeCommand()
		{
			return this.iCommand;
		}
	}
}
