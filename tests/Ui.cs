/*
 * Tests hand Windows Forms work to Run, which queues it to a single background STA thread and
 * blocks until it finishes, then rethrows any failure on the caller's thread. While that work
 * runs, a timer on the same thread keeps servicing modal forms. A test therefore fills Files and
 * Answers before Run and inspects Messages and Shown after it, and these static collections
 * persist across runs. Field, Call and Click reach private members by reflection, so tests can
 * drive form handlers directly.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

// Runs Windows Forms work on one long-lived thread, and answers the modal boxes the dialog opens:
// a file dialog gets the next queued file name, a message box is recorded and answered with the next queued button.
public static class Ui
{
    /// <summary>
    /// Items run one at a time, in queue order, on the thread below. GetConsumingEnumerable blocks
    /// while the queue is empty, so the thread waits for work for the life of the process. As a
    /// background thread it does not keep the process alive.
    /// </summary>
    private static readonly BlockingCollection<Action> Work = new BlockingCollection<Action>();
    private static readonly Thread Thread = StartThread();

    public static readonly Queue<string> Files = new Queue<string>();
    public static readonly Queue<DialogResult> Answers = new Queue<DialogResult>();
    public static readonly List<string> Messages = new List<string>();
    public static readonly List<Form> Shown = new List<Form>();

    private static Thread StartThread()
    {
        var thread = new Thread(() => { foreach (var action in Work.GetConsumingEnumerable()) action(); }) { IsBackground = true };
        // Windows Forms and its common dialogs need a single-threaded apartment, and the apartment
        // must be set before Start.
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
        return thread;
    }

    public static void Run(Action action)
    {
        Exception error = null;
        using (var done = new ManualResetEventSlim())
        {
            Work.Add(() =>
            {
                // A forms timer ticks only while this thread pumps messages. A modal ShowDialog
                // runs its own message loop, so ticks keep firing while a box is open, and
                // AnswerModalForms can dismiss the box from inside the blocking call.
                var timer = new System.Windows.Forms.Timer { Interval = 50 };
                timer.Tick += (s, e) => AnswerModalForms();
                timer.Start();
                // The exception is kept for the caller. done is set in finally, so the waiting
                // caller is released even when the work throws.
                try { action(); }
                catch (Exception e) { error = e; }
                finally { timer.Dispose(); done.Set(); }
            });
            // After two minutes the caller gets a timeout, although the work may still be running
            // on the UI thread.
            if (!done.Wait(TimeSpan.FromMinutes(2))) throw new TimeoutException("UI work did not finish");
        }
        if (error != null) throw new Exception("UI work failed", error);
    }

    /// <summary>
    /// Reads a private instance field of the object's runtime type, and the name must match
    /// exactly.
    /// </summary>
    public static T Field<T>(object target, string name) =>
        (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);

    /// <summary>
    /// The first method with that name and argument count wins, whether static or instance, so
    /// overloads with equal counts cannot be told apart. First throws when nothing matches.
    /// </summary>
    public static object Call(object target, string name, params object[] args) =>
        target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Static)
              .First(m => m.Name == name && m.GetParameters().Length == args.Length).Invoke(target, args);

    /// <summary>
    /// Invokes a handler with the form as sender, as a click would, without a real button press.
    /// </summary>
    public static void Click(object form, string handler) => Call(form, handler, form, EventArgs.Empty);

    private static void AnswerModalForms()
    {
        // ToList takes a snapshot, because answering or closing a form changes
        // Application.OpenForms during the loop.
        foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
        {
            var type = form.GetType();
            if (type.FullName == "System.Windows.Forms.CommonDialog+DialogForm")
            {
                var owner = type.GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                // If a name is queued, it is typed into the dialog's name box and the open/save
                // handler runs as if clicked. If none is queued, or the dialog is another common
                // dialog, it is cancelled.
                if (owner is FileDialog dialog && Files.Count > 0)
                {
                    ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog)).Text = Files.Dequeue();
                    typeof(FileDialog).GetMethod("OnClickOpenSaveButton", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dialog, new object[] { null, EventArgs.Empty });
                }
                else form.DialogResult = DialogResult.Cancel;
            }
            else if (type.FullName == "System.Windows.Forms.MessageBox+MessageBoxForm")
            {
                Messages.Add((string)type.GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form));
                var buttons = (Button[])type.GetField("buttons", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                // OK is used when no answer is queued. A button matches by its DialogResult or by
                // its caption without the & accelerator, so "&Yes" matches DialogResult.Yes. If
                // nothing matches, the first button is clicked.
                var answer = Answers.Count > 0 ? Answers.Dequeue() : DialogResult.OK;
                (buttons.FirstOrDefault(b => b != null && (b.DialogResult == answer || b.Text.Replace("&", "") == answer.ToString())) ?? buttons.First(b => b != null)).PerformClick();
            }
            else if (!Shown.Contains(form))
            {
                // Any other modal form is recorded and closed. Because it is kept in Shown, later
                // ticks do not try to close it again while it is still open.
                Shown.Add(form);
                form.Close();
            }
        }
    }
}
