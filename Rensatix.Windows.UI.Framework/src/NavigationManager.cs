using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;

namespace Rensatix.Windows.UI.Framework
{
  /// <summary>
  /// Gerenciador de navegação dos módulos.
  /// </summary>
  public class NavigationManager
  {
    private XmlDocument config;
    private NavigationItem currItem;
    private ModuleInfo currModule;
    private string lastError;
    private ModuleInfoList modules;
    private NavigationTree navTree;

    /// <summary>
    /// Cria uma instância do gerenciador de navegação dos módulos.
    /// </summary>
    /// <param name="xml">
    /// Configuração XML do gerenciador de navegação.
    /// </param>
    public NavigationManager(string xml)
    {
      // Inicializa configuração.
      Config = new XmlDocument();
      // External DTDs and entities referenced by the configuration are not fetched while it loads.
      Config.XmlResolver = null;
      Config.LoadXml(xml);

      // Pega todos os módulos.
      XmlNodeList xmlList = GetAllModules();

      // Instancia as variáveis necessárias
      // para carregar os módulos.
      NavTree = new NavigationTree();
      Modules = new ModuleInfoList();

      // Itera através de todos os módulos
      // configurado e cria o NavigationTree.
      for (int k = 0; k < xmlList.Count; k++)
      {
        ModuleInfo mi = null;

        // A module element with no url attribute throws here and ends in the catch below.
        try
        {
          // Tenta criar uma instância do módulo na
          // url especificada.
          mi = new ModuleInfo(
            xmlList[k].Attributes["url"].Value);

          // Itera através da lista de itens
          // de navegação.
          foreach (NavigationItem ni in mi.NavigationTree)
          {
            NavTree.Add(ni, ni.ItemPath);
          }
        }
        catch (Exception ex)
        {
          // Falhou ao criar o ModuleInfo.
          mi = null;
          LastError = ex.Message;
          continue;
        }

        // Adiciona o ModuleInfo na lista.
        Modules.Add(mi);
      }
    }

    /// <summary>
    /// Ativa um módulo gerenciado.
    /// </summary>
    /// <param name="newModule">
    /// Módulo a ser ativado.
    /// </param>
    public void ActivateModule(ModuleInfo newModule)
    {
      // Cleared first so that it stays empty when the module is already active and nothing is
      // loaded.
      LastError = string.Empty;
      // Compared by reference, so re-selecting the active module neither unloads nor reloads it.
      if (currModule != newModule)
      {
        // Desativa o módulo atual.
        if (currModule != null) currModule.Unload();

        // Ativa o novo módulo.
        currModule = newModule;
        currModule.Load();
        LastError = currModule.LastErrorText;
      }
    }

    /// <summary>
    /// Executa um comando em um módulo gerenciado.
    /// </summary>
    /// <param name="navItem">
    /// Item de navegação.
    /// </param>
    public void ExecuteCommand(NavigationItem navItem)
    {
      // Remove a última view se existir...
      if (Shell.ViewManager.LastView != null)
        Shell.ViewManager.LastView.Hide();
      // Clearing LastView means a non-null LastView at the end can only be a view this command
      // opened, so only that view gets registered.
      Shell.ViewManager.LastView = null;

      // Ativa módulo utilizado pelo comando,
      // caso já esteja ativado, nada ocorre.
      ActivateModule(navItem.Module);

      // Testa se o comando
      // utiliza a verificação das janelas já abertas.
      if (navItem.SmartCall)
      {
        // A view reused here returns before the method runs, so LastView stays null and nothing is
        // registered again.
        BaseView form = Shell.ViewManager.FindView(navItem.ItemPath);
        if (form != null)
        {
          currItem = navItem;
          form.Show();
          return;
        }
      }

      // Executa o comando (static)
      if (navItem.Module == currModule &&
        navItem.Module.ModuleInstance != null)
      {
        currItem = navItem;
        // The method is called with no arguments, so it must take none. An exception it throws
        // comes back wrapped in TargetInvocationException.
        navItem.Method.Invoke(navItem.Module.ModuleInstance, null);
      }

      // Registra última view gerada.
      if (Shell.ViewManager.LastView != null)
        Shell.ViewManager.RegisterView(
          navItem, Shell.ViewManager.LastView);
    }

    /// <summary>
    /// Retorna a lista de módulos instalados.
    /// </summary>
    /// <returns>
    /// Lista da módulos instalado.
    /// </returns>
    public XmlNodeList GetAllModules()
    {
      // Matches only module elements directly under a root named modules. Any other root gives an
      // empty list and no modules.
      string xpath =
        string.Format("/modules/module");
      return Config.SelectNodes(xpath);
    }

    /// <summary>
    /// Configuração XML do gerenciador de navegação.
    /// </summary>
    public XmlDocument Config
    {
      get { return config; }
      set { config = value; }
    }

    /// <summary>
    /// Item de navegação atual.
    /// </summary>
    public NavigationItem CurrentItem
    {
      get { return currItem; }
      set { currItem = value; }
    }

    /// <summary>
    /// Módulo atual.
    /// </summary>
    public ModuleInfo CurrentModule
    {
      get { return currModule; }
      set { currModule = value; }
    }

    /// <summary>
    /// Texto do último erro.
    /// </summary>
    public string LastError
    {
      get { return lastError; }
      set { lastError = value; }
    }

    /// <summary>
    /// Texto do último erro.
    /// </summary>
    [Obsolete("Use LastError instead."),
    EditorBrowsable(EditorBrowsableState.Never)]
    public string LastError1
    {
      // Reads and writes the same field as LastError.
      get { return this.LastError; }
      set { this.LastError = value; }
    }

    /// <summary>
    /// Lista de módulos gerenciados.
    /// </summary>
    public ModuleInfoList Modules
    {
      get { return modules; }
      set { modules = value; }
    }

    /// <summary>
    /// Árvore de navegação dos módulos gerenciados.
    /// </summary>
    public NavigationTree NavTree
    {
      get { return navTree; }
      set { navTree = value; }
    }
  }
}
