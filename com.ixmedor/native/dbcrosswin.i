// SWIG interface of the dbcrosswin core. The C# proxies kept in ../src were generated from it; the
// generated ones with the same file names are dropped by the csproj.
%module dbcrosswin

%{
#include "Api.h"
#include "Card.h"
#include "CardList.h"
#include "Collection.h"
#include "Expansions.h"
#include "Pricing.h"
#include "Reports.h"
#include "Search.h"
#include "Sorting.h"
#include "TestGame.h"
#include "CardDatabase.h"
#include "DbSystem.h"
#include "Recognition.h"
#include <stdexcept>
%}

%include <std_string.i>
%include <arrays_csharp.i>

// Strings cross as UTF-8 both ways, whatever the system's code page (CMake runs SWIG with
// SWIG_CSHARP_NO_STRING_HELPER, so this helper takes the place of SWIG's own).
%define UTF8 "global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPUTF8Str)" %enddef
%typemap(imtype, inattributes="[" UTF8 "]", outattributes="[return: " UTF8 "]") char *, const char *, std::string, const std::string & "string"
%insert(runtime) %{
typedef char * (SWIGSTDCALL* SWIG_CSharpStringHelperCallback)(const char *);
static SWIG_CSharpStringHelperCallback SWIG_csharp_string_callback = NULL;
extern "C" SWIGEXPORT void SWIGSTDCALL SWIGRegisterStringCallback_dbcrosswin(SWIG_CSharpStringHelperCallback callback) {
  SWIG_csharp_string_callback = callback;
}
%}
%pragma(csharp) imclasscode=%{
  protected class SWIGStringHelper {
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPUTF8Str)]
    public delegate string SWIGStringDelegate([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPUTF8Str)] string message);
    static SWIGStringDelegate stringDelegate = new SWIGStringDelegate(CreateString);

    [global::System.Runtime.InteropServices.DllImport("dbcrosswin", EntryPoint="SWIGRegisterStringCallback_dbcrosswin")]
    public static extern void SWIGRegisterStringCallback_dbcrosswin(SWIGStringDelegate stringDelegate);

    static string CreateString(string cString) {
      return cString;
    }

    static SWIGStringHelper() {
      SWIGRegisterStringCallback_dbcrosswin(stringDelegate);
    }
  }

  static protected SWIGStringHelper swigStringHelper = new SWIGStringHelper();
%}
%apply unsigned char INPUT[] { const unsigned char* loadmem_bytes };

// Proxies dispose as the kept ones do: the finalizer calls a public Dispose().
%typemap(csdispose) SWIGTYPE %{
  ~$csclassname() {
    Dispose();
  }
%}
%typemap(csdisposing, methodname="Dispose", methodmodifiers="public", parameters="") SWIGTYPE {
    lock(this) {
      if (swigCPtr.Handle != global::System.IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          $imcall;
        }
        swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
    }
  }

// Nothing unwinds into .NET: an error is logged and the call returns its default ...
%csnothrowexception {
  try { $action }
  catch (std::exception& e) { Decked::log(LOGLEVEL_ERROR, e.what()); return $null; }
  catch (...) { Decked::log(LOGLEVEL_ERROR, "unknown error"); return $null; }
}
// ... except where the kept proxy checks for a pending exception: there it reaches the caller.
%define RETHROW(NAME)
%exception NAME {
  try { $action }
  catch (std::exception& e) { SWIG_CSharpSetPendingException(SWIG_CSharpApplicationException, e.what()); return $null; }
}
%enddef
RETHROW(Decked::AddLandsCalculator::guessSettings)
RETHROW(Decked::AddLandsCalculator::calculate)
RETHROW(Decked::AddLandsCalculator::apply)
RETHROW(Decked::AddLandsCalculator::getLand)
RETHROW(Decked::Card::addManaSymbolPath)
RETHROW(Decked::CardBlock::pushExpansion)
RETHROW(Decked::CardCollection::deserialize)
RETHROW(Decked::CardDatabase::findCard)
RETHROW(Decked::CardDatabase::findCardByName)
RETHROW(Decked::CardDatabase::findCardLikeName)
RETHROW(Decked::CardDatabase::findCardByNameAndSet)
RETHROW(Decked::CardDatabase::searchCards)
RETHROW(Decked::CardDatabase::loadCardProdMana)
RETHROW(Decked::CardDatabase::getCardDraftRec)
RETHROW(Decked::CardList::setName)
RETHROW(Decked::CardList::copy)
RETHROW(Decked::CardList::addCard)
RETHROW(Decked::CardList::addCardAt)
RETHROW(Decked::CardList::addList)
RETHROW(Decked::CardPriceSourceManager::add)
RETHROW(Decked::CardSet::addCard)
RETHROW(Decked::CardSet::addAll)
RETHROW(Decked::CardSet::addList)
RETHROW(Decked::CardSet::removeCard)
RETHROW(Decked::CardSet::cardQty)
RETHROW(Decked::CardSet::getCards)
RETHROW(Decked::CardSorter::sortListByRarity)
RETHROW(Decked::CardSorter::sortListByType)
RETHROW(Decked::CardSorter::sortListByColor)
RETHROW(Decked::CardSorter::sortListByCost)
RETHROW(Decked::CardSorter::sortDeckByColor)
RETHROW(Decked::CardSorter::sortDeckByCost)
RETHROW(Decked::CardSorter::sortDeckByType)
RETHROW(Decked::CardSorter::sortDeckByName)
RETHROW(Decked::CardSorter::sortDeckByRarity)
RETHROW(Decked::CardSorter::sortDeckBySet)
RETHROW(Decked::CardSorter::sortDeck)
RETHROW(Decked::CardSorter::flatten)
RETHROW(Decked::CardTotals::add)
RETHROW(Decked::CardUtils::gathererUrl)
RETHROW(Decked::CardUtils::imageSdUrl)
RETHROW(Decked::CardUtils::imageHdUrl)
RETHROW(Decked::CardUtils::cardSharkChartUrl)
RETHROW(Decked::CardUtils::shareDeckUrl)
RETHROW(Decked::CollectionReport::addSection)
RETHROW(Decked::CollectionReport::apply)
RETHROW(Decked::CollectionReportSection::addRow)
RETHROW(Decked::DbCard2::addManaSymbolPath)
RETHROW(Decked::IPricerSystem::fetchPrice)
RETHROW(Decked::ManaDrawStats::setupDeck)
RETHROW(Decked::PricerSystem::init)
RETHROW(Decked::PricerSystem::fetchPrice)
RETHROW(Decked::SearchCardParams::deserialize)
RETHROW(Decked::SearchCardParams::setWhereClause)
RETHROW(Decked::SearchCardParams::addTerm)
RETHROW(Decked::SearchCardResults::addString)
RETHROW(Decked::SearchOptionsState::apply)
RETHROW(Decked::TestGameState::init)
RETHROW(Decked::parsePricingJson)
RETHROW(Decked::computeMissing)
RETHROW(Decked::totalQtyForSearch)
RETHROW(Decked::addDeck)
RETHROW(Decked::priceDeck)
RETHROW(Decked::fetchNext)
RETHROW(Decked::getTotalCount)
RETHROW(Decked::hasNext)
RETHROW(Decked::addNext)
RETHROW(Decked::getMvid)
RETHROW(Decked::getSearchText)
RETHROW(Decked::getText)
RETHROW(Decked::getSelectedRow)
RETHROW(Decked::apply)
RETHROW(Decked::isApplied)
RETHROW(Decked::isSearchingColl)
RETHROW(Decked::isSearchingCollFoils)
RETHROW(Decked::searchCollQty)
RETHROW(Decked::serialize)
RETHROW(Decked::deserialize)
RETHROW(Decked::logInfo)
RETHROW(Decked::stringToInt)
RETHROW(Decked::serializePropertyFile)
RETHROW(Decked::deserializePropertyFile)
RETHROW(Decked::lower)
RETHROW(Decked::isint)
RETHROW(Decked::trim)
RETHROW(Decked::startsWith)
RETHROW(Decked::slugify)
RETHROW(Decked::split)
RETHROW(Decked::escapeUrl)
RETHROW(Decked::DeckLoader::loadDec)

// The three getSetIconPath functions keep the numbers the kept proxies call.
%rename(getSetIconPath__SWIG_0) Decked::getSetIconPath(const char*, CardExpansionList*, const char*);
%rename(getSetIconPath__SWIG_1) Decked::getSetIconPath(const char*, CardExpansionList*, const char*, const char*);
%rename(getSetIconPath__SWIG_2) Decked::getSetIconPath(const char*, const char*);

%nodefaultctor Decked::JsonReader;
%nodefaultctor Decked::DeckSortItem;

%include "Common.h"
%include "Card.h"
%include "CardList.h"
%include "Collection.h"
%include "Expansions.h"
%include "Pricing.h"
%include "Reports.h"
%include "Search.h"
%include "Sorting.h"
%include "TestGame.h"
%include "CardDatabase.h"
%include "DbSystem.h"
%include "Recognition.h"
%include "Api.h"
