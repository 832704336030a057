using ICSharpCode.Core;
using Dalbetix.Core;
using System.Windows.Input;
using DevExpress.Xpf.Bars;

namespace Dalbetix.MyDocsLib
{
    /// <summary>
    /// Plugin startup command. It creates the document library before any solution opens, so its
    /// ArticleManager follows the solution's open and close, then registers the library commands.
    /// </summary>
    public class MyDocsLibLaunchCmd : AbstractCommand
    {
        public override void Run()
        {
            DalbetixServiceManager.LogServ.Info("初始化知识库插件......");
            var manager = MyDocsLibManager.Instance;
            DalbetixServiceManager.LogServ.Info("注册知识库的WPF命令！");
            DalbetixCommandService.CommandBindings.Add(new CommandBinding(NewArticleCmd.Requery, NewArticleCmd.Instance.Excuted, NewArticleCmd.Instance.CanExcute));
            DalbetixCommandService.CommandBindings.Add(new CommandBinding(EditArticleCmd.Requery, EditArticleCmd.Instance.Excuted, EditArticleCmd.Instance.CanExcute));
            DalbetixCommandService.CommandBindings.Add(new CommandBinding(PreviewArticleCmd.Requery, PreviewArticleCmd.Instance.Excuted, PreviewArticleCmd.Instance.CanExcute));
            DalbetixCommandService.CommandBindings.Add(new CommandBinding(DeleteArticleCmd.Requery, DeleteArticleCmd.Instance.Excuted, DeleteArticleCmd.Instance.CanExcute));
            DalbetixCommandService.CommandBindings.Add(new CommandBinding(DeleteCatalogCmd.Requery, DeleteCatalogCmd.Instance.Excuted, DeleteCatalogCmd.Instance.CanExcute));
            DalbetixCommandService.CommandBindings.Add(new CommandBinding(NewSubCatalogCmd.Requery, NewSubCatalogCmd.Instance.Excuted, NewSubCatalogCmd.Instance.CanExcute));
            DalbetixCommandService.CommandBindings.Add(new CommandBinding(NewSameLevelCatalogCmd.Requery, NewSameLevelCatalogCmd.Instance.Excuted, NewSameLevelCatalogCmd.Instance.CanExcute));
            DalbetixCommandService.CommandBindings.Add(new CommandBinding(RenameCmd.Requery, RenameCmd.Instance.Excuted, RenameCmd.Instance.CanExcute));
            DalbetixCommandService.CommandBindings.Add(new CommandBinding(SaveDocCmd.Requery, SaveDocCmd.Instance.Excuted, SaveDocCmd.Instance.CanExcute));
            // One ribbon button per bound command, each with its own caption.
            var barItems = DalbetixServiceManager.DalbetixWorkBenchService.BarItems;
            barItems.Add(new BarButtonItem { Content = "新建文章", Command = NewArticleCmd.Requery });
            barItems.Add(new BarButtonItem { Content = "编辑文章", Command = EditArticleCmd.Requery });
            barItems.Add(new BarButtonItem { Content = "预览文章", Command = PreviewArticleCmd.Requery });
            barItems.Add(new BarButtonItem { Content = "删除文章", Command = DeleteArticleCmd.Requery });
            barItems.Add(new BarButtonItem { Content = "删除目录", Command = DeleteCatalogCmd.Requery });
            barItems.Add(new BarButtonItem { Content = "新建子目录", Command = NewSubCatalogCmd.Requery });
            barItems.Add(new BarButtonItem { Content = "新建同级目录", Command = NewSameLevelCatalogCmd.Requery });
            barItems.Add(new BarButtonItem { Content = "修改标题", Command = RenameCmd.Requery });
            barItems.Add(new BarButtonItem { Content = "保存文档", Command = SaveDocCmd.Requery });
        }
    }
}
