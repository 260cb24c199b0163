using BrareRio; using System.Reflection;
namespace VelsaTix.Toolbox {
internal sealed class ResourceMgr {
  public static ResourceMgr instance() { if (s_instance == null) s_instance = new ResourceMgr(); return s_instance; }
  private ResourceMgr() { m_rm = ResourceProvider.create("VelsaTix.Toolbox.Properties.Resources", Assembly.GetExecutingAssembly()); }
  public ResourceProvider getProvider() { return m_rm; }
  private static ResourceMgr s_instance; private ResourceProvider m_rm;
}}
