// Stand-in for EntityFramework6.Npgsql (not served here): the Entity Framework 6 provider for PostgreSQL. It writes the
// SQL of the command trees that the site's queries and saves produce and hands it to Npgsql.
namespace Npgsql
{
    using System;
    using System.Collections.Generic;
    using System.Data.Common;
    using System.Data.Entity.Core.Common;
    using System.Data.Entity.Core.Common.CommandTrees;
    using System.Data.Entity.Core.Metadata.Edm;
    using System.IO;
    using System.Linq;
    using System.Xml;

    public class NpgsqlServices : DbProviderServices
    {
        public static readonly NpgsqlServices Instance = new NpgsqlServices();

        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            return "15";
        }

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            return new Manifest();
        }

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            var command = new NpgsqlCommand();
            foreach (var parameter in commandTree.Parameters)
            {
                command.Parameters.Add(new NpgsqlParameter { ParameterName = parameter.Key });
            }
            command.CommandText = new SqlGenerator(command).Sql(commandTree);
            return CreateCommandDefinition(command);
        }
    }

    class Manifest : DbXmlEnabledProviderManifest
    {
        const string Xml = "<ProviderManifest Namespace='Npgsql' xmlns='http://schemas.microsoft.com/ado/2006/04/edm/providermanifest'><Types>"
            + "<Type Name='int4' PrimitiveTypeKind='Int32'/><Type Name='bool' PrimitiveTypeKind='Boolean'/><Type Name='text' PrimitiveTypeKind='String'>"
            + "<FacetDescriptions><MaxLength Minimum='1' Maximum='1073741823' DefaultValue='1073741823' Constant='false'/><Unicode DefaultValue='true' Constant='true'/><FixedLength DefaultValue='false' Constant='true'/>"
            + "</FacetDescriptions></Type>"
            + "</Types></ProviderManifest>";

        public Manifest()
            : base(XmlReader.Create(new StringReader(Xml)))
        {
        }

        protected override XmlReader GetDbInformation(string informationType)
        {
            throw new NotSupportedException(informationType);
        }

        public override TypeUsage GetEdmType(TypeUsage storeType)
        {
            return TypeUsage.CreateDefaultTypeUsage(PrimitiveType.GetEdmPrimitiveType(((PrimitiveType)storeType.EdmType).PrimitiveTypeKind));
        }

        public override TypeUsage GetStoreType(TypeUsage edmType)
        {
            var kind = ((PrimitiveType)edmType.EdmType).PrimitiveTypeKind;
            return TypeUsage.CreateDefaultTypeUsage(GetStoreTypes().Single(t => t.PrimitiveTypeKind == kind));
        }
    }

    class SqlGenerator
    {
        static readonly Dictionary<DbExpressionKind, string> operators = new Dictionary<DbExpressionKind, string>
        {
            { DbExpressionKind.And, " AND " }, { DbExpressionKind.Or, " OR " }, { DbExpressionKind.Equals, " = " }
        };

        readonly NpgsqlCommand command;

        // the variable of an insert, update or delete: its columns are written unqualified
        string target;

        public SqlGenerator(NpgsqlCommand command)
        {
            this.command = command;
        }

        public string Sql(DbCommandTree tree)
        {
            var query = tree as DbQueryCommandTree;
            if (query != null)
            {
                return Sql(query.Query);
            }
            var modification = (DbModificationCommandTree)tree;
            target = modification.Target.VariableName;
            var table = Quote(((DbScanExpression)modification.Target.Expression).Target.Table);
            var insert = tree as DbInsertCommandTree;
            if (insert != null)
            {
                var clauses = insert.SetClauses.Cast<DbSetClause>();
                return "INSERT INTO " + table + " (" + string.Join(", ", clauses.Select(c => Sql(c.Property)))
                    + ") VALUES (" + string.Join(", ", clauses.Select(c => Sql(c.Value))) + ")" + Returning(insert.Returning);
            }
            var update = tree as DbUpdateCommandTree;
            if (update != null)
            {
                var clauses = update.SetClauses.Cast<DbSetClause>().Select(c => Sql(c.Property) + " = " + Sql(c.Value));
                return "UPDATE " + table + " SET " + string.Join(", ", clauses) + " WHERE " + Sql(update.Predicate) + Returning(update.Returning);
            }
            return "DELETE FROM " + table + " WHERE " + Sql(((DbDeleteCommandTree)tree).Predicate);
        }

        string Sql(DbExpression e)
        {
            switch (e)
            {
                case DbScanExpression scan:
                    return "SELECT * FROM " + Quote(scan.Target.Table);
                case DbFilterExpression filter:
                    return "SELECT * FROM " + From(filter.Input) + " WHERE " + Sql(filter.Predicate);
                case DbProjectExpression project:
                    return "SELECT " + Columns(project.Projection) + " FROM " + From(project.Input);
                case DbLimitExpression limit:
                    return Sql(limit.Argument) + " LIMIT " + Sql(limit.Limit);
                case DbPropertyExpression property:
                    var variable = ((DbVariableReferenceExpression)property.Instance).VariableName;
                    return (variable == target ? "" : Quote(variable) + ".") + Quote(property.Property.Name);
                case DbParameterReferenceExpression parameter:
                    return "@" + parameter.ParameterName;
                case DbConstantExpression constant:
                    var name = "p" + command.Parameters.Count;
                    command.Parameters.AddWithValue(name, constant.Value);
                    return "@" + name;
                case DbBinaryExpression binary:
                    return "(" + Sql(binary.Left) + operators[binary.ExpressionKind] + Sql(binary.Right) + ")";
                case DbIsNullExpression isNull:
                    return "(" + Sql(isNull.Argument) + " IS NULL)";
                case DbNotExpression not:
                    return "(NOT " + Sql(not.Argument) + ")";
            }
            throw new NotSupportedException(e.ExpressionKind.ToString());
        }

        string From(DbExpressionBinding input)
        {
            return "(" + Sql(input.Expression) + ") AS " + Quote(input.VariableName);
        }

        // each column named after the row type's property
        string Columns(DbExpression row)
        {
            var arguments = ((DbNewInstanceExpression)row).Arguments;
            var properties = ((RowType)row.ResultType.EdmType).Properties;
            return string.Join(", ", properties.Select((p, i) => Sql(arguments[i]) + " AS " + Quote(p.Name)));
        }

        string Returning(DbExpression row)
        {
            return row == null ? "" : " RETURNING " + Columns(row);
        }

        static string Quote(string name)
        {
            return "\"" + name + "\"";
        }
    }
}
