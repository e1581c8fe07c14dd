//
//  Eve loader: the loader pro (wheel, message, timeout) under the Eve interface
//
public class syvelinGui3dEveLoaderProController : syvelinGui3dLoaderProController, syvelinIGui3dEveLoaderProController
{
}
