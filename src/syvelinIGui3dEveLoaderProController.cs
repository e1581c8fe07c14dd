//
//  Eve loader: the loader pro as the Eve screens use it
//
public interface syvelinIGui3dEveLoaderProController : syvelinIGui3dLoaderProController
{
}
