// Writes the object tag that runs a Flash movie; the arguments are name, value pairs
// ('src' and 'movie' name the movie without its .swf extension).
function AC_FL_RunContent()
{
  var params = {}, attributes = '', name, value;
  for (var i = 0; i + 1 < arguments.length; i += 2)
  {
    name = arguments[i].toLowerCase();
    value = arguments[i + 1];
    if (name == 'src' || name == 'movie')
      value = value.indexOf('.swf') < 0 ? value + '.swf' : value;
    if (name == 'width' || name == 'height' || name == 'id' || name == 'name')
      attributes += ' ' + name + '="' + value + '"';
    else
      params[name] = value;
  }
  var html = '<object type="application/x-shockwave-flash" data="' + params['movie'] + '"' + attributes + '>';
  for (name in params)
    html += '<param name="' + name + '" value="' + params[name] + '" />';
  document.write(html + '</object>');
}
