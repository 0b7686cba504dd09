/*
 * Wraps a DataGrid around its own DataTable: columns and rows go into the table. Bind then makes
 * the table the grid's data source and turns off adding and deleting rows through the form's
 * binding view.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

class GridTable
{
	private System.Windows.Forms.DataGrid grid = null; private System.Data.DataTable table = new System.Data.DataTable();

	internal GridTable(System.Windows.Forms.DataGrid dataGrid)
	{
		grid = dataGrid; dataGrid.CaptionVisible = false; dataGrid.ReadOnly = false;
	}

	internal object this[int column, int row]
	{
		// The column comes first: this[column, row] reads row row, column column.
		get { return table.Rows[row][column]; }
	}

	internal void AddColumn(string name, System.Type type)
	{
		table.Columns.Add (name, type);
	}

	internal void AddRow(params object[] values)
	{
		table.Rows.Add (values);
	}

	internal void Bind(System.Windows.Forms.Form form)
	{
		// Requires the form's BindingContext; the list of a DataTable source is a DataView.
		grid.DataSource = table; CurrencyManager currencyManager = (CurrencyManager)(form.BindingContext[grid.DataSource, grid.DataMember]); DataView view = (DataView)(currencyManager.List); view.AllowNew = false; view.AllowDelete = false;
	}
}
