using System.Data;
using System.Reflection;
using System.Windows.Forms;
using talveLin;
using Xunit;

// The tests share MainForm's static state, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace talveLin.Tests
{
    /// <summary>
    /// Opens MainForm as the program does, so that its Load builds the table, and reaches its
    /// private members.
    /// </summary>
    static class FormAccess
    {
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        public static MainForm Open()
        {
            MainForm.admin = false;
            MainForm form = new MainForm();
            form.Show();
            Application.DoEvents();
            return form;
        }

        public static object Get(object target, string name)
        {
            return target.GetType().GetField(name, Any).GetValue(target);
        }

        public static object Call(object target, string name, params object[] args)
        {
            return target.GetType().GetMethod(name, Any).Invoke(target, args);
        }

        public static DataTable Table(MainForm form)
        {
            return (DataTable)Get(form, "chdt");
        }

        public static DataGridView Grid(MainForm form)
        {
            return (DataGridView)Get(form, "dgvChannel");
        }

        public static ComboBox Setting(MainForm form, string name)
        {
            return (ComboBox)((TabPage)Get(form, "tbgParam")).Controls[name];
        }
    }
}
