// Module functions of the core that are not about cards: logging, downloads through the host,
// strings, files, md5, zip, property files, addresses and the card-data folder.
#include "Api.h"
#include "DbSystem.h"
#include "Recognition.h"

#include <openssl/evp.h>
#include <zip.h>

#include <algorithm>
#include <cctype>
#include <chrono>
#include <cstdio>
#include <filesystem>
#include <fstream>
#include <iostream>
#include <sstream>

namespace fs = std::filesystem;

namespace {
std::mutex gLogMutex;
LoggerFn gLogger = nullptr;
string gLogFile;
FetchUrlFn gFetchUrl = nullptr;
const char* kBaseUrl = "https://data.ixmedor.example";
}

extern "C" {
void register_fetch_url(FetchUrlFn cb) { gFetchUrl = cb; }

void alloc_network_data(void* data, const unsigned char* src, int len) {
  static_cast<string*>(data)->assign(reinterpret_cast<const char*>(src), len > 0 ? len : 0);
}

void register_logger(LoggerFn cb) {
  std::lock_guard<std::mutex> lock(gLogMutex);
  gLogger = cb;
}
}

namespace Decked {

void log(int loglevel, const char* msg) {
  const char* text = msg ? msg : "";
  std::lock_guard<std::mutex> lock(gLogMutex);
  if (gLogger) gLogger(loglevel, text);
  if (!gLogFile.empty()) {
    std::ofstream out(gLogFile, std::ios::app);
    out << loglevel << ' ' << text << '\n';
  }
  if (!gLogger && gLogFile.empty()) std::cerr << text << std::endl;
}

void register_file_logger(const char* filename) {
  std::lock_guard<std::mutex> lock(gLogMutex);
  gLogFile = filename ? filename : "";
}

void logInfo(const string& msg) { log(LOGLEVEL_INFO, msg.c_str()); }

bool fetchUrl(const string& url, string& body) {
  body.clear();
  if (!gFetchUrl) return false;
  return gFetchUrl(url.c_str(), &body) != 0;
}

string boolToString(bool b) { return b ? "true" : "false"; }

string intToString(int i) { return std::to_string(i); }

bool isint(const string& str) {
  size_t i = (!str.empty() && (str[0] == '-' || str[0] == '+')) ? 1 : 0;
  if (i == str.size()) return false;
  for (; i < str.size(); ++i)
    if (!std::isdigit((unsigned char)str[i])) return false;
  return true;
}

int stringToInt(const string& s, int def) {
  string t = trim(s);
  if (!isint(t)) return def;
  try { return std::stoi(t); } catch (const std::out_of_range&) { return def; }
}

string lower(const string& str) {
  string out = str;
  for (char& c : out) c = (char)std::tolower((unsigned char)c);
  return out;
}

string tolowerc(const char* s) { return lower(s ? s : ""); }

string trim(const string& s) {
  const char* ws = " \t\r\n";
  size_t b = s.find_first_not_of(ws);
  if (b == string::npos) return "";
  return s.substr(b, s.find_last_not_of(ws) - b + 1);
}

bool startsWith(const string& s, const string& check) { return s.compare(0, check.size(), check) == 0; }

string slugify(const string& s) {
  string out;
  for (unsigned char c : s) {
    if (std::isalnum(c)) out += (char)std::tolower(c);
    else if (!out.empty() && out.back() != '-') out += '-';
  }
  while (!out.empty() && out.back() == '-') out.pop_back();
  return out;
}

vector<string> split(const string& s, char delim) {
  vector<string> out;
  if (s.empty()) return out;
  size_t start = 0, pos;
  while ((pos = s.find(delim, start)) != string::npos) {
    out.push_back(s.substr(start, pos - start));
    start = pos + 1;
  }
  out.push_back(s.substr(start));
  return out;
}

string escapeUrl(const string& s) {
  static const char* hex = "0123456789ABCDEF";
  string out;
  for (unsigned char c : s) {
    if (std::isalnum(c) || c == '-' || c == '_' || c == '.' || c == '~') out += (char)c;
    else { out += '%'; out += hex[c >> 4]; out += hex[c & 15]; }
  }
  return out;
}

string escapeText(const string& s) {
  string out;
  for (char c : s) {
    if (c == '\\') out += "\\\\";
    else if (c == '\n') out += "\\n";
    else if (c == '\t') out += "\\t";
    else out += c;
  }
  return out;
}

string unescapeText(const string& s) {
  string out;
  for (size_t i = 0; i < s.size(); ++i) {
    if (s[i] == '\\' && i + 1 < s.size()) {
      ++i;
      out += s[i] == 'n' ? '\n' : s[i] == 't' ? '\t' : s[i];
    } else {
      out += s[i];
    }
  }
  return out;
}

void serializePropertyFile(const map<string, string>& data, string& dest) {
  dest.clear();
  for (const auto& kv : data) dest += escapeText(kv.first) + "=" + escapeText(kv.second) + "\n";
}

bool deserializePropertyFile(const string& src, map<string, string>& dest) {
  std::istringstream in(src);
  string line;
  while (std::getline(in, line)) {
    if (!line.empty() && line.back() == '\r') line.pop_back();
    if (trim(line).empty() || line[0] == '#') continue;
    size_t eq = line.find('=');
    if (eq == string::npos) return false;
    dest[unescapeText(line.substr(0, eq))] = unescapeText(line.substr(eq + 1));
  }
  return true;
}

string readFile(const char* file) {
  if (!file) return "";
  std::ifstream in(fs::u8path(file), std::ios::binary);
  if (!in) return "";
  std::ostringstream ss;
  ss << in.rdbuf();
  return ss.str();
}

long long ticksNow() {
  using namespace std::chrono;
  return duration_cast<milliseconds>(system_clock::now().time_since_epoch()).count();
}

static string toHex(const unsigned char* d, unsigned int n) {
  static const char* hex = "0123456789abcdef";
  string out;
  for (unsigned int i = 0; i < n; ++i) { out += hex[d[i] >> 4]; out += hex[d[i] & 15]; }
  return out;
}

string md5(const unsigned char* loadmem_bytes, int len) {
  unsigned char digest[EVP_MAX_MD_SIZE];
  unsigned int n = 0;
  EVP_Digest(loadmem_bytes, len > 0 ? (size_t)len : 0, digest, &n, EVP_md5(), nullptr);
  return toHex(digest, n);
}

string md5File(const char* path) {
  if (!path) return "";
  std::ifstream in(fs::u8path(path), std::ios::binary);
  if (!in) return "";
  EVP_MD_CTX* ctx = EVP_MD_CTX_new();
  EVP_DigestInit_ex(ctx, EVP_md5(), nullptr);
  char buf[65536];
  while (in.read(buf, sizeof buf) || in.gcount() > 0) EVP_DigestUpdate(ctx, buf, (size_t)in.gcount());
  unsigned char digest[EVP_MAX_MD_SIZE];
  unsigned int n = 0;
  EVP_DigestFinal_ex(ctx, digest, &n);
  EVP_MD_CTX_free(ctx);
  return toHex(digest, n);
}

string unzip(const char* path, const char* dest) {
  int err = 0;
  zip_t* za = zip_open(path ? path : "", ZIP_RDONLY, &err);
  if (!za) {
    zip_error_t ze;
    zip_error_init_with_code(&ze, err);
    string msg = string("cannot open ") + (path ? path : "") + ": " + zip_error_strerror(&ze);
    zip_error_fini(&ze);
    return msg;
  }
  string result;
  zip_int64_t n = zip_get_num_entries(za, 0);
  for (zip_int64_t i = 0; i < n && result.empty(); ++i) {
    string name = zip_get_name(za, (zip_uint64_t)i, 0);
    fs::path out = fs::u8path(dest) / fs::u8path(name);
    std::error_code ec;
    if (!name.empty() && name.back() == '/') {
      fs::create_directories(out, ec);
      continue;
    }
    fs::create_directories(out.parent_path(), ec);
    zip_file_t* zf = zip_fopen_index(za, (zip_uint64_t)i, 0);
    std::ofstream os(out, std::ios::binary);
    if (!zf || !os) {
      result = "cannot extract " + name;
    } else {
      char buf[65536];
      zip_int64_t r;
      while ((r = zip_fread(zf, buf, sizeof buf)) > 0) os.write(buf, r);
      if (r < 0 || !os) result = "cannot extract " + name;
    }
    if (zf) zip_fclose(zf);
  }
  zip_discard(za);
  return result;
}

string getArtBaseUrl() { return string(kBaseUrl) + "/art"; }
string getOrbBaseUrl() { return string(kBaseUrl) + "/orbs"; }
string getUpdateUrl() { return string(kBaseUrl) + "/dbdir/update.json"; }
string getBetaUpdateUrl() { return string(kBaseUrl) + "/dbdir/update-beta.json"; }
string getContactUrl() { return string(kBaseUrl) + "/contact"; }
string getFaqUrl() { return string(kBaseUrl) + "/faq"; }

static string join(const char* dir, const string& name) {
  return (fs::u8path(dir ? dir : "") / fs::u8path(name)).u8string();
}

string getCardDatabasePath(const char* dbdirPath) { return join(dbdirPath, "cards.sqlite"); }
string getSetListPath(const char* dbdirPath) { return join(dbdirPath, "setlist.json"); }
string getSetIconPath(const char* dbdirPath, const char* icon) { return join(dbdirPath, string("icons/") + (icon ? icon : "")); }

string getManaSymbolPath(const char* dbdirPath, const char* mana) {
  string file;
  for (const char* p = mana ? mana : ""; *p; ++p)
    if (*p != '/') file += (char)std::toupper((unsigned char)*p);
  return join(dbdirPath, "mana/" + file + ".png");
}

// An installed card-data folder is "dbdir-<version>" with its version in version.txt.
static int dbdirVersion(const fs::path& dir) {
  return stringToInt(readFile((dir / "version.txt").u8string().c_str()), 0);
}

DbDir findDbDir(const char* path) {
  DbDir best;
  std::error_code ec;
  for (const auto& entry : fs::directory_iterator(fs::u8path(path ? path : ""), ec)) {
    if (!entry.is_directory() || !startsWith(entry.path().filename().u8string(), "dbdir-")) continue;
    int v = dbdirVersion(entry.path());
    if (v > best.version && fs::exists(entry.path() / "cards.sqlite")) {
      best.version = v;
      best.path = entry.path().u8string();
    }
  }
  return best;
}

ImportDbDirResult importDbDir2(const char* basePath, const char* srcZip, const char* md5) {
  ImportDbDirResult res;
  string sum = md5File(srcZip);
  if (sum.empty()) {
    res.error = string("cannot read ") + (srcZip ? srcZip : "");
    return res;
  }
  if (lower(sum) != lower(md5 ? md5 : "")) {
    res.error = string("md5 of ") + srcZip + " is " + sum + ", expected " + (md5 ? md5 : "");
    return res;
  }
  fs::path base = fs::u8path(basePath ? basePath : "");
  fs::path tmp = base / ("import-" + std::to_string(ticksNow()));
  std::error_code ec;
  fs::create_directories(tmp, ec);
  res.error = unzip(srcZip, tmp.u8string().c_str());
  if (res.error.empty()) {
    res.version = dbdirVersion(tmp);
    if (res.version <= 0) res.error = "the card data has no version";
  }
  if (res.error.empty()) {
    fs::path dest = base / ("dbdir-" + std::to_string(res.version));
    fs::remove_all(dest, ec);
    fs::rename(tmp, dest, ec);
    if (ec) res.error = "cannot install " + dest.u8string() + ": " + ec.message();
    else res.path = dest.u8string();
  }
  if (!res.error.empty()) fs::remove_all(tmp, ec);
  return res;
}

string importDbDir(const char* basePath, const char* srcZip, const char* md5) {
  return importDbDir2(basePath, srcZip, md5).error;
}

DbDirUpdateInfo parseUpdateInfo(const char* data) {
  DbDirUpdateInfo info;
  JsonReader json(string(data ? data : ""));
  info.version = json.integer("version");
  info.source = json.str("source");
  info.md5 = json.str("md5");
  return info;
}

DbDir::DbDir() : version(0) {}
ImportDbDirResult::ImportDbDirResult() : version(0) {}
DbDirUpdateInfo::DbDirUpdateInfo() : hasUpdate(false), version(0) {}

}
