/*
 * Registers a Windows shell file association for the .agsln extension under HKEY_CLASSES_ROOT: a
 * description, a DefaultIcon path, and a Shell\Open\Command line that starts the executable with
 * the opened file as its argument. FileTypeRegistered only tests whether the extension key exists.
 * RegisterFileType builds the whole key tree, but only when that key is absent.
 * UpdateFileTypeRegInfo rewrites the same values in place when the key is present, and after any
 * exception it deletes the tree and rebuilds it.
 */
using Microsoft.Win32;
using System;
using System.IO;

namespace Dalbetix
{
    /// <summary>
    /// Ties the .agsln extension to Dalbetix.exe under HKEY_CLASSES_ROOT; icon and exe paths are
    /// resolved from the application base directory when the class is first used.
    /// </summary>
    public class DalbetixFileTypeRegister
    {
        private static readonly string _extendName = ".agsln";
        /// <summary>
        /// Resolved once, when the type is initialized, so a base directory of C:\App\ gives
        /// C:\App\file.ico; it is stored without an ",index" suffix.
        /// </summary>
        private static readonly string _icon = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"file.ico");
        private static readonly string _description = "Dalbetix Solution File";

        private static readonly string _exePath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Dalbetix.exe");
        
        /// <summary>
        /// 判断文件扩展名
        /// </summary>
        /// <param name="extendName">扩展名</param>
        /// <returns>扩展名是否已经注册</returns>
        static bool FileTypeRegistered(string extendName)
        {
            //读取文件类型根项，尝试打开扩展名的子键
            //如果扩展名不存在，返回null
            RegistryKey root = Registry.ClassesRoot.OpenSubKey(extendName);
            // OpenSubKey returns null for a missing key, and the mere presence of the extension
            // key counts as registered even if its subkeys are gone.
            if (root != null) 
            {
                 root.Close();
                 return true;
            }
            else return false;
        }

        /// <summary>
        /// 注册文件类型
        /// </summary>
        public static void RegisterFileType()
        {
            // An existing association is left untouched here, even with stale paths; refreshing
            // those is UpdateFileTypeRegInfo's job.
            if (FileTypeRegistered(_extendName)) return;
            //若未注册则注册
            //在根项里创建文件类型的子项，并设置默认值（关联文件类型的描述文字）
            RegistryKey root = Registry.ClassesRoot.CreateSubKey(_extendName);             
            // An empty value name sets the key's default value.
            root.SetValue("", _description);
            
            //在文件类型的子项里创建DefaultIcon子项，并设置默认子项的默认值（设定文件关联类型的图表 图表文件路径/index）
            RegistryKey rootIcon = root.CreateSubKey("DefaultIcon");
            rootIcon.SetValue("", _icon);
            
            //创建文件类型的Shell子项（右键菜单）
            RegistryKey shell = root.CreateSubKey("Shell");            
            //在Shell子项里新建Open子项，并创建Command子项，设置“Command”子项的默认值（用何程序打开关联的文件类型 指定的执行程序路径 %1）
            RegistryKey open = shell.CreateSubKey("Open");
            RegistryKey command = open.CreateSubKey("Command");
            // With C:\App\ this writes "C:\App\Dalbetix.exe" "%1"; the quotes keep paths with
            // spaces as single arguments, and the shell substitutes %1 with the opened file's
            // path.
            command.SetValue("", "\"" + _exePath + "\" \"%1\"");
            // Keys are closed from the innermost outward.
            command.Close();
            open.Close();
            shell.Close();
            rootIcon.Close();
            root.Close();
        }

        /// <summary>
        /// 当Agnes.exe文件出现变动后，更新注册信息
        /// </summary>
        public static bool UpdateFileTypeRegInfo()
        {
            try
            {
                if (!FileTypeRegistered(_extendName))
                {
                    // False means nothing was written, so the caller is expected to call
                    // RegisterFileType.
                    return false;
                }
                //读取文件类型根项，尝试打开扩展名的子键 如果扩展名不存在，返回null
                RegistryKey root = Registry.ClassesRoot.OpenSubKey(_extendName, true);
                // Rewrites every value so a moved Dalbetix.exe or icon is picked up.
                root.SetValue("", _description);
                //在文件类型的子项里创建DefaultIcon子项，并设置默认子项的默认值（设定文件关联类型的图表 图表文件路径/index）
                RegistryKey rootIcon = root.OpenSubKey("DefaultIcon", true);
                rootIcon.SetValue("", _icon);
                //创建文件类型的Shell子项（右键菜单）
                RegistryKey shell = root.OpenSubKey("Shell", true);
                //在Shell子项里新建Open子项，并创建Command子项，设置“Command”子项的默认值（用何程序打开关联的文件类型 指定的执行程序路径 %1）
                RegistryKey open = shell.OpenSubKey("Open", true);
                // If DefaultIcon, Shell, Open or Command is missing, OpenSubKey returns null, and
                // the following SetValue throws into the catch below.
                RegistryKey command = open.OpenSubKey("Command", true);
                command.SetValue("", "\"" + _exePath + "\" \"%1\"");
                command.Close();
                open.Close();
                shell.Close();
                rootIcon.Close();
                root.Close();
                return true;
            }
            catch (Exception)
            {
                System.Console.WriteLine("文件关联发现异常，重新进行注册表文件关联......");
                // The whole extension tree is removed before rebuilding, and true is returned
                // because a fresh association now exists; an exception thrown here is not caught.
                Registry.ClassesRoot.DeleteSubKeyTree(_extendName);
                DalbetixFileTypeRegister.RegisterFileType();
                return true;
            }
        }
    }
}
