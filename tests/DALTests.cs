/*
 * xUnit tests for the DAL class that check each of its query helpers against a small table. xUnit
 * builds a new DALTests object for each test, so the constructor gives every test its own
 * in-memory database holding rows 1 'pen' and 2 'ink'. Values are read back through SculerExec, so
 * most tests also depend on that method.
 */
using System;
using System.Data;
using System.Data.OleDb;
using OleDbDAL;
using Xunit;

public class DALTests
{
    DAL dal = new DAL();

    public DALTests()
    {
        dal.Connect("Provider=Microsoft.ACE.OLEDB.12.0;Data Source=:memory:");
        dal.EXE("CREATE TABLE item (id INTEGER PRIMARY KEY, name TEXT)");
        dal.EXE("INSERT INTO item VALUES (1, 'pen'), (2, 'ink')");
    }

    /// <summary>
    /// The id is spliced into the SQL text, and the tests expect null for an id that has no row.
    /// </summary>
    object Name(int id)
    {
        return dal.SculerExec("SELECT name FROM item WHERE id = " + id);
    }

    [Fact]
    public void DisConnectClosesTheConnection()
    {
        dal.DisConnect();
        // After DisConnect, any further statement is expected to throw InvalidOperationException.
        Assert.Throws<InvalidOperationException>(() => dal.EXE("DELETE FROM item"));
    }

    [Fact]
    public void EXERunsStatements()
    {
        dal.EXE("DELETE FROM item WHERE id = 2");
        dal.EXE("UPDATE item SET name = @n WHERE id = @id", new OleDbParameter("@n", "cap"), new OleDbParameter("@id", 1));
        Assert.Equal("cap", Name(1));
        Assert.Null(Name(2));
    }

    [Fact]
    public void ExecuteInsertQueryAddsRows()
    {
        dal.executeInsertQuery("INSERT INTO item VALUES (3, 'pad')");
        dal.executeInsertQuery("INSERT INTO item VALUES (4, @n)", new OleDbParameter("@n", "cap"));
        Assert.Equal("pad", Name(3));
        Assert.Equal("cap", Name(4));
    }

    [Fact]
    public void ExecuteUpdateQueryChangesRows()
    {
        // The || operator appends text to every row, so pen becomes pens and ink becomes inks.
        dal.executeUpdateQuery("UPDATE item SET name = name || 's'");
        Assert.Equal("pens", Name(1));
        dal.executeUpdateQuery("UPDATE item SET name = @n", new OleDbParameter("@n", "cap"));
        Assert.Equal("cap", Name(2));
    }

    [Fact]
    public void SelectReadsRows()
    {
        DataTable all = dal.Select("SELECT * FROM item ORDER BY id");
        Assert.Equal(2, all.Rows.Count);
        Assert.Equal("ink", all.Rows[1]["name"]);
        DataTable some = dal.Select("SELECT name FROM item WHERE id > @id", new OleDbParameter("@id", 1));
        Assert.Equal("ink", ((DataRow)Assert.Single(some.Rows))["name"]);
    }

    [Fact]
    public void SculerExecReadsOneValue()
    {
        // SUM over ids 1 and 2 gives 3, and it comes back as a long because SQLite returns
        // integers as 64-bit values.
        Assert.Equal(3L, dal.SculerExec("SELECT SUM(id) FROM item"));
        Assert.Equal("ink", dal.SculerExec("SELECT name FROM item WHERE id = @id", new OleDbParameter("@id", 2)));
    }

    [Fact]
    public void UpdateSavesChangedAddedAndDeletedRows()
    {
        // The selected table has only the id column, so the row added next is saved with id 5 and
        // no name.
        DataTable dt = dal.Select("SELECT id FROM item");
        dt.Rows.Add(5);
        dal.Update(dt);
        dt = dal.Select("SELECT * FROM item");
        Assert.Equal("pen", Name(1));
        dt.Rows[0]["name"] = "red pen";
        // The test relies on index 2 holding the id 5 row from the first Update, since the later
        // check expects id 5 to be gone.
        dt.Rows[2].Delete();
        dt.Rows.Add(3, "pad");
        dal.Update(dt);
        Assert.Equal("red pen", Name(1));
        Assert.Null(Name(5));
        Assert.Equal("pad", Name(3));
    }
}
