/*
 * Plain data record holding an employee's id, name and company; the drag-and-drop page fills a
 * collection of these and binds its grid to it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

public class Employee
{
    private string _Name;
    private int _id;
    private string _Company;
	public Employee()
	{
	}

    public int id
    {
        get { return _id; }
        set { _id = value; }
    }
    public string Name
    {
        get { return _Name; }
        set { _Name = value; }
    }
    public string Company
    {
        get { return _Company; }
        set { _Company = value; }
    }
}
