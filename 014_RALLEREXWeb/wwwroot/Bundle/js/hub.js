// Shared page helpers: JSON calls to the controllers, tables, and the notifications the server pushes.
var hub = (function () {
    function request(method, url, body) {
        var options = { method: method, credentials: 'same-origin', headers: {} };
        if (body !== undefined) {
            options.headers['Content-Type'] = 'application/json';
            options.body = JSON.stringify(body);
        }
        return fetch(url, options).then(function (response) {
            var type = response.headers.get('Content-Type') || '';
            return type.indexOf('json') >= 0 ? response.json() : response.text();
        });
    }

    function query(params) {
        var parts = [];
        for (var key in params) {
            if (params[key] !== undefined && params[key] !== null) {
                parts.push(encodeURIComponent(key) + '=' + encodeURIComponent(params[key]));
            }
        }
        return parts.length ? '?' + parts.join('&') : '';
    }

    function text(value) {
        if (value === null || value === undefined) return '';
        return typeof value === 'object' ? JSON.stringify(value) : String(value);
    }

    // rows: array of objects; columns: names to show (default: the first row's keys)
    function table(element, rows, columns) {
        element.innerHTML = '';
        if (!rows || !rows.length) {
            element.textContent = 'No entries.';
            return;
        }
        columns = columns || Object.keys(rows[0]);
        var t = document.createElement('table');
        var head = t.insertRow();
        columns.forEach(function (c) {
            var th = document.createElement('th');
            th.textContent = c;
            head.appendChild(th);
        });
        rows.forEach(function (row) {
            var tr = t.insertRow();
            columns.forEach(function (c) { tr.insertCell().textContent = text(row[c]); });
        });
        element.appendChild(t);
    }

    function show(element, result) {
        if (Array.isArray(result)) {
            table(element, result);
        } else if (result && typeof result === 'object' && Array.isArray(result.result)) {
            table(element, result.result);
        } else {
            element.textContent = typeof result === 'string' ? result : JSON.stringify(result, null, 2);
        }
    }

    function notify(notification) {
        var box = document.getElementById('notifications');
        if (!box || !notification) return;
        var data = notification.data || notification.Data || {};
        var message = data.message || data.Message || data.msg || data.Msg || notification.name || notification.Name;
        var type = notification.type !== undefined ? notification.type : notification.Type;
        var id = data.ID || data.id;
        var item = id ? document.getElementById('n-' + id) : null;
        if (!item) {
            item = document.createElement('div');
            if (id) item.id = 'n-' + id;
            box.appendChild(item);
        }
        item.className = 'notification type-' + type;
        var progress = data.Progress !== undefined ? ' (' + data.Progress + '%)' : '';
        item.textContent = (message || '') + progress;
        if (data.Progress === 100) {
            setTimeout(function () { item.remove(); }, 3000);
        }
    }

    // A small client of the SignalR JSON protocol over WebSockets: calls of "notify" are shown.
    function listen(hubUrl) {
        if (!window.WebSocket) return;
        var separator = String.fromCharCode(0x1e);
        request('POST', hubUrl + '/negotiate?negotiateVersion=1').then(function (negotiation) {
            var id = negotiation.connectionToken || negotiation.connectionId;
            var scheme = location.protocol === 'https:' ? 'wss://' : 'ws://';
            var socket = new WebSocket(scheme + location.host + hubUrl + '?id=' + encodeURIComponent(id));
            socket.onopen = function () {
                socket.send(JSON.stringify({ protocol: 'json', version: 1 }) + separator);
            };
            socket.onmessage = function (event) {
                event.data.split(separator).forEach(function (frame) {
                    if (!frame) return;
                    var message = JSON.parse(frame);
                    if (message.type === 1 && message.target === 'notify') {
                        message.arguments.forEach(notify);
                    } else if (message.type === 6) {
                        socket.send(JSON.stringify({ type: 6 }) + separator);
                    }
                });
            };
        });
    }

    // Forms with class "call" run a controller action: data-method (GET, POST or PUT with a JSON
    // body, or POSTQ with the fields in the query), data-url; fields with data-list are sent as arrays (split
    // at commas), with data-encrypt RSA-encrypted with the sign-in key, with data-json parsed.
    // The reply is shown in the form's .output element.
    function wire(formElement) {
        var output = formElement.querySelector('.output') || formElement.appendChild(document.createElement('div'));
        output.classList.add('output');
        formElement.addEventListener('submit', function (e) {
            e.preventDefault();
            var values = {}, pending = [];
            Array.prototype.forEach.call(formElement.elements, function (field) {
                if (!field.name) return;
                var value = field.type === 'checkbox' ? field.checked : field.value;
                if (field.hasAttribute('data-list')) value = value ? value.split(',').map(function (v) { return v.trim(); }) : [];
                if (field.hasAttribute('data-json')) value = value ? JSON.parse(value) : null;
                if (field.hasAttribute('data-encrypt') && value) {
                    pending.push(security.encryptWithServerKey('/Login/GetPublicKey', value).then(function (c) { values[field.name] = c; }));
                }
                values[field.name] = value;
            });
            var method = formElement.getAttribute('data-method') || 'GET';
            var url = formElement.getAttribute('data-url');
            Promise.all(pending).then(function () {
                if (method === 'GET') return request('GET', url + query(values));
                if (method === 'POSTQ') return request('POST', url + query(values));
                return request(method, url, values);
            }).then(function (result) { show(output, result); }, function (error) { output.textContent = String(error); });
        });
    }

    document.addEventListener('DOMContentLoaded', function () {
        Array.prototype.forEach.call(document.querySelectorAll('form.call'), wire);
        Array.prototype.forEach.call(document.querySelectorAll('form.call[data-auto]'), function (f) { f.requestSubmit(); });
    });

    // Builds a section of such forms: forms = [[method, url, button, fields, auto]], a field being
    // [name, label, attributes]; attributes may hold type, value, data-list, data-json, data-encrypt.
    function section(title, forms) {
        var html = '<section><h2>' + title + '</h2>';
        forms.forEach(function (f) {
            html += '<form class="call" data-method="' + f[0] + '" data-url="' + f[1] + '"' + (f[4] ? ' data-auto' : '') + '>';
            (f[3] || []).forEach(function (field) {
                html += '<label>' + field[1] + ' <input name="' + field[0] + '" ' + (field[2] || '') + ' /></label> ';
            });
            html += '<button>' + f[2] + '</button><div class="output"></div></form>';
        });
        return html + '</section>';
    }

    function page(title, sections) {
        var main = document.createElement('div');
        main.className = 'plain-page';
        main.innerHTML = '<h1>' + title + '</h1>' + sections.join('');
        var host = document.querySelector('.page') || document.body;
        host.insertBefore(main, host.firstChild);
    }

    return { section: section, page: page, get: function (url, params) { return request('GET', url + query(params || {})); },
             post: function (url, body) { return request('POST', url, body); },
             table: table, show: show, notify: notify, listen: listen, query: query };
})();
