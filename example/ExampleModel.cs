using System.Collections.Generic;
using System.Linq;

namespace Quest.Schema.Common.UI.Example
{
    /// <summary>
    /// An object of the example's model: a table, a column of a table, a view or a procedure
    /// </summary>
    public class ExampleObject
    {
        public ExampleObject(int type, string schema, string name)
        {
            Type = type;
            Schema = schema;
            Name = name;
            Columns = new List<ExampleObject>();
            DependsOn = new List<ExampleObject>();
        }

        /// <summary>
        /// The object type, one of the type numbers of <see cref="ExampleSchemaService"/>
        /// </summary>
        public int Type { get; private set; }

        public string Schema { get; private set; }

        public string Name { get; private set; }

        /// <summary>
        /// The column's data type; null for other objects
        /// </summary>
        public string DataType { get; set; }

        /// <summary>
        /// The table a column belongs to; null for other objects
        /// </summary>
        public ExampleObject Parent { get; set; }

        public List<ExampleObject> Columns { get; private set; }

        /// <summary>
        /// The objects this one refers to
        /// </summary>
        public List<ExampleObject> DependsOn { get; private set; }

        /// <summary>
        /// The CREATE script; a table's is made from its columns; null for a column
        /// </summary>
        public string Script { get; set; }

        public string FullName
        {
            get { return Schema + "." + Name; }
        }

        public override string ToString()
        {
            return FullName;
        }
    }

    /// <summary>
    /// The example's one in-memory model: a few schemas with their tables, views and procedures
    /// </summary>
    public static class ExampleModel
    {
        public static readonly List<string> Schemas = new List<string> { "dbo", "sales", "hr" };

        /// <summary>
        /// The tables, views and procedures (columns are under their tables)
        /// </summary>
        public static readonly List<ExampleObject> Objects = new List<ExampleObject>();

        static ExampleModel()
        {
            var customers = Table("dbo", "Customers", "Id int", "Name nvarchar(100)", "City nvarchar(50)");
            var orders = Table("dbo", "Orders", "Id int", "CustomerId int", "OrderDate datetime", "Total money");
            var products = Table("sales", "Products", "Id int", "Name nvarchar(100)", "Price money");
            var lines = Table("sales", "OrderLines", "OrderId int", "ProductId int", "Quantity int");
            var employees = Table("hr", "Employees", "Id int", "Name nvarchar(100)", "ManagerId int");
            orders.DependsOn.Add(customers);
            lines.DependsOn.AddRange(new[] { orders, products });

            Code(ExampleSchemaService.View, "dbo", "CustomerOrders",
                "CREATE VIEW dbo.CustomerOrders AS\r\nSELECT c.Name, o.OrderDate, o.Total\r\nFROM dbo.Customers c\r\nJOIN dbo.Orders o ON o.CustomerId = c.Id", customers, orders);
            var productSales = Code(ExampleSchemaService.View, "sales", "ProductSales",
                "CREATE VIEW sales.ProductSales AS\r\nSELECT p.Name, SUM(l.Quantity) AS Sold\r\nFROM sales.Products p\r\nJOIN sales.OrderLines l ON l.ProductId = p.Id\r\nGROUP BY p.Name", products, lines);
            var managers = Code(ExampleSchemaService.View, "hr", "Managers",
                "CREATE VIEW hr.Managers AS\r\nSELECT DISTINCT m.Id, m.Name\r\nFROM hr.Employees e\r\nJOIN hr.Employees m ON m.Id = e.ManagerId", employees);
            Code(ExampleSchemaService.Procedure, "dbo", "AddOrder",
                "CREATE PROCEDURE dbo.AddOrder @CustomerId int, @Total money AS\r\nINSERT INTO dbo.Orders (CustomerId, OrderDate, Total)\r\nVALUES (@CustomerId, GETDATE(), @Total)", orders);
            Code(ExampleSchemaService.Procedure, "sales", "TopProducts",
                "CREATE PROCEDURE sales.TopProducts @Count int AS\r\nSELECT TOP (@Count) Name, Sold\r\nFROM sales.ProductSales\r\nORDER BY Sold DESC", productSales);
            Code(ExampleSchemaService.Procedure, "hr", "ListStaff",
                "CREATE PROCEDURE hr.ListStaff @ManagerId int AS\r\nSELECT e.Name\r\nFROM hr.Employees e\r\nJOIN hr.Managers m ON m.Id = e.ManagerId\r\nWHERE m.Id = @ManagerId", employees, managers);
        }

        /// <summary>
        /// Adds a table with its columns, each given as "name type"
        /// </summary>
        static ExampleObject Table(string schema, string name, params string[] columns)
        {
            var table = new ExampleObject(ExampleSchemaService.Table, schema, name);
            foreach (var column in columns)
            {
                var parts = column.Split(' ');
                table.Columns.Add(new ExampleObject(ExampleSchemaService.Column, schema, parts[0]) { DataType = parts[1], Parent = table });
            }
            table.Script = "CREATE TABLE " + table.FullName + " (\r\n    "
                + string.Join(",\r\n    ", table.Columns.Select(c => c.Name + " " + c.DataType)) + "\r\n)";
            Objects.Add(table);
            return table;
        }

        static ExampleObject Code(int type, string schema, string name, string script, params ExampleObject[] dependsOn)
        {
            var code = new ExampleObject(type, schema, name) { Script = script };
            code.DependsOn.AddRange(dependsOn);
            Objects.Add(code);
            return code;
        }
    }
}
