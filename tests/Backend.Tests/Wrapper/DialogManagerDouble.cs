using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using MasterPackager.WinUI.Commons.Dialogs;
using Microsoft.UI.Xaml.Controls;
using Windows.Storage;

namespace Backend.Tests.Wrapper
{
    /// <summary>
    /// The user at the dialogs: answer edits the shown copy and picks the button; PickFile hands
    /// back the file at pickedPath.
    /// </summary>
    internal class DialogManagerDouble(Func<object, ContentDialogResult> answer = null, string pickedPath = null) : IDialogManager
    {
        public string PickedExtension { get; private set; }

        public Task<ContentDialogResult> ShowDialogAsync(object content)
        {
            return Task.FromResult(answer(content));
        }

        public Task<IStorageFile> PickFile(string extension)
        {
            PickedExtension = extension;
            var file = DispatchProxy.Create<IStorageFile, PickedFile>();
            ((PickedFile)(object)file).Path = pickedPath;
            return Task.FromResult(file);
        }

        public static string Errors(ObservableValidator rule, string property)
        {
            return string.Join(" ", rule.GetErrors(property).Select(error => error.ErrorMessage));
        }
    }

    /// <summary>
    /// A picked file of which only the path is read.
    /// </summary>
    public class PickedFile : DispatchProxy
    {
        public string Path { get; set; }

        protected override object Invoke(MethodInfo targetMethod, object[] args)
        {
            return targetMethod.Name == "get_Path" ? Path : throw new NotSupportedException(targetMethod.Name);
        }
    }
}
